using UnityEngine;


/// <summary>
/// None is 0, so an unset field selects None rather than Zoom.
/// </summary>
public enum ScreenFitType
{
	None,//无
	Zoom, //缩放到1024*576
	FullScreen,//充满屏幕
}
