using UnityEngine;

/// <summary>
/// Prepare is 0 and the default; the tip states follow in declared order.
/// </summary>
public enum SmallMap1State
{
	Prepare,

	TipTouchAnyWhere,//"战斗开始，点击屏幕"

	WanJiaCastle,	// 闪烁角色
	ZhangBingGuiZe,	// 集合兵队点击
	WuJiangCastle,	// 召唤冰冻技能
	
	TipHuaPing1,   //滑屏-图形指示(滑屏指示手势) 滑到{红色}我兵的位置
	TipHuaPing2,   //滑屏-图形指示(滑屏指示手势) 滑至{绿色}占领空城
}
