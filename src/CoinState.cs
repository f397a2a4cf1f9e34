using UnityEngine;


/// <summary>
/// Normal is 0, so a default-initialised coin state is Normal.
/// </summary>
public enum CoinState
{
	Normal,//世界里的运动状态
	Zoom,//放大，飞到右上角
	FlyOut,//快速飞出屏幕
	FadeOut,//等待隐藏
}
