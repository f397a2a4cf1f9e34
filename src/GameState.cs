using UnityEngine;

/// <summary>
/// Menu is 0 and the default. Values follow declaration order, so inserting a member shifts every
/// later one.
/// </summary>
public enum GameState
{
	Menu, //首页
	
	GuideGuanKa,  //新手引导 主关卡UI
	GuideSmallMap, //新手引导 小关卡UI
	
	BigMap,//主主关卡UI
	BigMapStore,//公共部分 商店状态 主关卡UI
	BigMapWujiangXuanZhe,//主关卡UI 武将选择状态
	BigMapGuanKaInfo, // 主关卡关卡 信息状态
	
	//游戏部分状态机
	Game_WuJiangSetting,//关卡 布阵状态
	GameStartTip,		//提示
	Game,				//游戏状态

	Game_Sucess,			//单关 成功状态
	Game_WholeSucess,		//总体(敌我双方)都成功状态
	Game_SucessStore,		//结算 商店状态
	
	Game_Fail,				//游戏失败状态
	
	Pause,					//暂停状态
}
