using UnityEngine;


/// <summary>
/// None is 0, so an unset operator field reads as None.
/// </summary>
public enum Operators
{
	None,//无
	ChinaMobile,//中国移动
	ChinaUnicom,//中国联通
	ChinaTelecom,//中国电信
}
