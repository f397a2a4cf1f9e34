using UnityEngine;


/// <summary>
/// Ordered Small, Middle, Big; Small is 0 and is the default.
/// </summary>
public enum JiFeiGoldType
{
	Small,//小级费
	Middle,//中级费
	Big,//高级费
}
