/*
 * Holds one table row whose UID key is minus_level rather than an id.
 */
using UnityEngine;


public class FreeCarsLevelUpData : BaseData
{

	//id
	public int minus_level;


	public int freelevelup_chance;


	public int plus_level;


	public int UID
	{
		get
		{
			return minus_level;
		}
	}

	public void PostLoad()
	{

	}
}
