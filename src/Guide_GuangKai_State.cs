using UnityEngine;


//关卡引导状态
public enum Guide_GuangKai_State
{
	/// <summary>
	/// Each selection step is followed by its confirm-button step; SelectUICastle is 0.
	/// </summary>
	SelectUICastle,//关卡选择中
	SelectUICastleNextButton,//关卡选择中按 确定按钮

	
	SelectWuJiang,//武将选择中
	SelectWuJiangNextButton,//武将选择中按 确定按钮
	
	ChangeWuJiangPos,//武将换位置
	StartGame,		//游戏开始
}
