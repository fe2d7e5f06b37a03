/*
 * Holds one table row: an id plus five pairs of level and weight integers. UID returns id as the
 * row key, and PostLoad does nothing.
 */
using UnityEngine;


public class ADCarsData : BaseData
{

	//id
	public int id;


	public int random_level_01;


	public int random_weight_01;


	public int random_level_02;


	public int random_weight_02;


	public int random_level_03;


	public int random_weight_03;


	public int random_level_04;


	public int random_weight_04;


	public int random_level_05;


	public int random_weight_05;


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
