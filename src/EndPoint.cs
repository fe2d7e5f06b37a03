using UnityEngine;

/// <summary>
/// 终点
/// </summary>
public class EndPoint : MonoBehaviour {	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
