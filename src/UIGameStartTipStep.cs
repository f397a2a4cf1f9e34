using UnityEngine;


/// <summary>
/// AlphaIcon is 0 and the default; End is last, at 2.
/// </summary>
public enum UIGameStartTipStep
{
	AlphaIcon,//淡入Icon

	ZoomTips,//放大文本

	End, //结束
}
