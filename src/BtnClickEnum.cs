using UnityEngine;

/////////////////////
//按钮回调 类型
public enum BtnClickEnum
{
	/// <summary>
	/// Values are pinned explicitly, so reordering members keeps their numbers.
	/// </summary>
	OABtnNextClick = 0,
	OABtnStartGameClick = 1,

}
///////////////////////////////////////
//委托 用来拎出按钮 是那个回调
public delegate void delegate_ButtonClick(BtnClickEnum clickType);
