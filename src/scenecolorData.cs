/*
 * Holds one scene colour row: a texture string and R, G, B integers, keyed by id.
 */
using UnityEngine;


public class scenecolorData : BaseData
{

	//id
	public int id;


	public string texture;


	public int R;


	public int G;


	public int B;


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
	public void DebugInfo()
	{
		UnityEngine.Debug.Log($"{id}-{texture}-{R}-{G}-{B}");
	}
}
