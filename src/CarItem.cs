/*
 * Holds the settings for one car: prices, speed, output per second, merge experience and diamond
 * costs. The full constructor copies its arguments into properties and derives two of them.
 * SpritePath is rebuilt from ID, and driftcontrol is parsed from desccontrol. The parameterless
 * constructor leaves every property at its default except ID, which it sets to -1.
 */
using UnityEngine;

/// <summary>
/// CarItem
/// </summary>
public class CarItem
{
	public int ID { get; set; }
	public string Name { get; set; }
	public float Speed { get; set; }
	public string Operation { get; set; }
	public string SpritePath { get; set; }
	public float Sell_Gold { get; set; }
	public float Buy_Gold { get; set; }
	public float Add_Gold { get; set; }
	public decimal OutputGold_second { get; set; }
	public int Merge_Exp { get; set; }
	public string desccontrol { get; set; }
	public float driftcontrol { get; set; }
	public int buy_diamond { get; set; }

	public int bonusCar_level { get; set; }

	public string car_path { get; set; }

	public int newcar_diamond { get; set; }

	public int newcar_addiamond { get; set; }


	public CarItem()
	{
		ID = -1;
	}
	public CarItem(int id,string name, float speed, float sell_gold, float buy_gold, float add_gold, string operation, string spritePath,decimal output_gold,int merge_exp,string desccontrol,int buy_diamond, int bonusCar_level,string carpath,int diamond,int addiamond)
	{
		ID = id;
		Name = name;
		Speed = speed;
		Operation = operation;
		SpritePath = spritePath;
		Sell_Gold = sell_gold;
		Buy_Gold = buy_gold;
		Add_Gold = add_gold;
		OutputGold_second = output_gold;
		Merge_Exp = merge_exp;
		this.desccontrol = desccontrol;

		this.buy_diamond = buy_diamond;
		this.bonusCar_level = bonusCar_level;
		// This replaces the spritePath argument assigned above with a path built from ID. For
		// example, ID 12 gives "Car/12".
		SpritePath = "Car/"+ID.ToString();
		car_path = carpath;
		newcar_diamond = diamond;
		newcar_addiamond = addiamond;
		// Drops the last character of desccontrol, parses the rest as a float and scales it by
		// 0.01. For example, "35%" gives 35 and then 0.35. An empty string makes Substring throw,
		// and float.Parse follows the current culture's number format.
		driftcontrol = float.Parse(desccontrol.Substring(0, desccontrol.Length - 1))*0.01f;
	}

	public void DebugToString()
	{
		// Logs only the first seven properties, joined by dashes.
		Debug.Log($"{ID.ToString()}-{Name}-{Speed.ToString()}-{Operation}-{SpritePath}-{Sell_Gold.ToString()}-{Buy_Gold.ToString()}");
	}
}
