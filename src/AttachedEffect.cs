using UnityEngine;


/// <summary>
/// None is 0, so a default-initialised value carries neither Fire nor Ice.
/// </summary>
public enum AttachedEffect 
{
	None,//无
	Fire,//火
	Ice, //冰
}
