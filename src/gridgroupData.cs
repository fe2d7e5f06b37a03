/*
 * Holds one grid group table row that names up to 25 grid cells by id in the fields block1 to
 * block25. InitGrids reads these through the Block1 to Block25 properties by name, using
 * reflection. It looks up each nonzero id in the gridData table, resolves that cell's resource
 * row, and collects the cells in m_grids. m_grids stays null until InitGrids runs.
 */
using UnityEngine;
using System.Collections.Generic;


public class gridgroupData : BaseData
{
[SerializeField]

	//格子组编号
	public int id;


	//适合关卡等级
	public string level;


	//适合游戏当前时间长度
	public string time;


	//编辑器中是否显示
	public string showInEditor;


	//描述
	public string desc;


	//起点
	public int block1;


	//3/7点
	public int block2;


	//3/6点
	public int block3;


	//2/6点
	public int block4;


	//2/5点
	public int block5;


	//6点
	public int block6;


	//4/6
	public int block7;


	//2/4/6
	public int block8;


	//1
	public int block9;


	//1/3/7点
	public int block10;


	//2/6
	public int block11;


	//3/6
	public int block12;


	//6
	public int block13;


	//4/6
	public int block14;


	//6
	public int block15;


	//1/6
	public int block16;


	//5/6
	public int block17;


	//1/2/3/4/6
	public int block18;


	//1/3/5/7
	public int block19;


	//3/4/5
	public int block20;


	//2
	public int block21;


	//6
	public int block22;


	//1
	public int block23;


	//6
	public int block24;


	//1
	public int block25;

	/// <summary>
	/// Holds the cells found for the nonzero block ids, in block order with gaps removed.
	/// </summary>
	public List<gridData> m_grids;

	public int UID
	{
		get
		{
			return id;
		}
	}

/// <summary>
/// InitGrids finds Block1 to Block25 by building the name "Block"+i. Renaming or removing one makes
/// GetProperty return null, and the GetValue call then throws.
/// </summary>
public int Block1
	{
		get
		{
			return block1;
		}
	}

public int Block2
	{
		get
		{
			return block2;
		}
	}

public int Block3
	{
		get
		{
			return block3;
		}
	}

public int Block4
	{
		get
		{
			return block4;
		}
	}

public int Block5
	{
		get
		{
			return block5;
		}
	}

public int Block6
	{
		get
		{
			return block6;
		}
	}

public int Block7
	{
		get
		{
			return block7;
		}
	}

public int Block8
	{
		get
		{
			return block8;
		}
	}

public int Block9
	{
		get
		{
			return block9;
		}
	}

public int Block10
	{
		get
		{
			return block10;
		}
	}

public int Block11
	{
		get
		{
			return block11;
		}
	}

public int Block12
	{
		get
		{
			return block12;
		}
	}

public int Block13
	{
		get
		{
			return block13;
		}
	}

public int Block14
	{
		get
		{
			return block14;
		}
	}

public int Block15
	{
		get
		{
			return block15;
		}
	}

public int Block16
	{
		get
		{
			return block16;
		}
	}

public int Block17
	{
		get
		{
			return block17;
		}
	}

public int Block18
	{
		get
		{
			return block18;
		}
	}

public int Block19
	{
		get
		{
			return block19;
		}
	}

public int Block20
	{
		get
		{
			return block20;
		}
	}

public int Block21
	{
		get
		{
			return block21;
		}
	}

public int Block22
	{
		get
		{
			return block22;
		}
	}

public int Block23
	{
		get
		{
			return block23;
		}
	}

public int Block24
	{
		get
		{
			return block24;
		}
	}

public int Block25
	{
		get
		{
			return block25;
		}
	}

	public void InitGrids()
	{
		m_grids = new List<gridData>();
		// The bound of 25 must match the highest Block property number.
		for (int i = 1; i <= 25; i++)
		{
			// GetValue returns the int boxed as an object, so it is cast back to int here.
			int blockTmp = (int)(this.GetType().GetProperty("Block" + i).GetValue(this, null));
			// A zero id marks an empty slot and is skipped.
			if (blockTmp != 0)
			{
				gridData tmp = Table<gridData>.Find(blockTmp);
				// Ids that have no gridData row are skipped silently, so m_grids can be shorter
				// than the count of nonzero blocks. For example, block1=5, block2=0 and block3=9,
				// with both rows present, give [row 5, row 9].
				if (tmp != null)
				{
                    tmp.InitgridresData();
					m_grids.Add(tmp);
				}
			}
		}
	}

	public void PostLoad()
	{

	}
}
