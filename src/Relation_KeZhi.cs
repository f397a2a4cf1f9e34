using UnityEngine;


//克制关系
public enum Relation_KeZhi
{
	/// <summary>
	/// None is declared last (value 2), so the default value is KeZhi, not None.
	/// </summary>
	KeZhi,//克
	BeiKe,//被克
	None,//无关
}
