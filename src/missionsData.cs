/*
 * Holds one mission table row: ids, type codes, names and descriptions in two language columns,
 * and the accept, complete and award fields stored as raw strings. UID returns ID, the row key,
 * rather than task_id.
 */
using UnityEngine;

public class missionsData : BaseData
{
	//编辑器显示组ID
	public int ID;
	//任务ID
	public int task_id;
	//任务类型
	public int task_type;
	//任务子类型
	public int task_subtype;
    //任务奖励种类
    public int task_logic;
	//任务名
	public string task_name;
	//任务描述
	public string task_desc;
	//任务接取条件
	public string accept_level;
    //任务完成条件1和2
    public string complete_condition;

	//任务奖励
	public string comm_award;
	//图标
	public string mission_icon;

	//任务名-English
	public string task_name_eng;

	//任务描述-English
	public string task_desc_eng;

	public int UID
	{
		get
		{
			return ID;
		}
	}
	
	public void PostLoad()
	{
		
	}


	/// <summary>
	/// Logs every field, in declaration order, joined by dashes.
	/// </summary>
	public void DebugInfo()
	{
		UnityEngine.Debug.Log($"{ID.ToString()}-{task_id}-{task_type.ToString()}-{task_subtype}-{task_logic}-{task_name}-{task_desc}-{accept_level}-{complete_condition}-{comm_award}-{mission_icon}-{task_name_eng}-{task_desc_eng}");
	}
}
