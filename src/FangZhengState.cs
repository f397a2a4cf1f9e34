using UnityEngine;


/// <summary>
/// Normal is 0 and the default; Fighting is 1 and Pause is 2.
/// </summary>
public enum FangZhengState
{
	Normal,
	Fighting,//移动状态
	Pause,	 //暂停状态
}
