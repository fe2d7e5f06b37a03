/*
 * Holds one grid resource row: id, name, length and width, keyed by id.
 */
using UnityEngine;


public class gridresData : BaseData
{

	//格子资源ID
	public int id;


	//格子资源名称
	public string name;


	//长
	public int length;


	//宽
	public int width;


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
