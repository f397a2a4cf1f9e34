using UnityEngine;


/// <summary>
/// Picks the win condition; Timer is 0 and is the default.
/// </summary>
public enum FightType
{
	Timer,//定时领兵赢
	Defense,//保卫城堡赢
	Occputy,//占领敌方城堡赢
}
