/*
 * Holds one row with a time range and a revenue multiplier, keyed by min_time.
 */
using UnityEngine;


public class offlinerewardData : BaseData
{

	//id
	public int min_time;


	public int max_time;


	public float revenue_multiple;


	public int UID
	{
		get
		{
			return min_time;
		}
	}

	public void PostLoad()
	{

	}
}
