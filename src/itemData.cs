using UnityEngine;


public class itemData : BaseData
{

	//id
	public int id;


	//name
	public string name;


	//level
	public int level;


	//描述
	public string desc;


	//类型
	public int type;


	//数值
	public int value;


	//价格
	public float price;


	//图标
	public string icon;


	//功能
	public string active;


	public int UID
	{
		get
		{
			return id;
		}
	}

	public void PostLoad()
	{

	}
}
