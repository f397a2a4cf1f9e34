using UnityEngine;

/// <summary>
/// Shares all slot behaviour with UIBigMapWuJiang.
/// </summary>
public class UIBigMapWuJiangChuZheng : UIBigMapWuJiang
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
