/*
 * Holds one grid cell's table row. InitgridresData must run before m_gridresData is read.
 */
using UnityEngine;


public class gridData : BaseData
{

	//格子ID
	public int id;


	//格子资源ID
	public int resId;


	//方向
	public int dir;


	//对齐方式
	public int align;


	//长
	public int length;


	//宽
	public int width;


	//高
	public int height;


	//抬升高度
	public float liftHeight;


	//gridblock类型
	public int block;


	public gridresData m_gridresData;

	public int UID
	{
		get
		{
			return id;
		}
	}

	/// <summary>
	/// Fills m_gridresData with the gridresData row whose key equals resId. gridgroupData.InitGrids
	/// calls this for each cell it collects.
	/// </summary>
	public void InitgridresData()
	{
		m_gridresData =Table<gridresData>.Find(resId);
	}

	public void PostLoad()
	{

	}
}
