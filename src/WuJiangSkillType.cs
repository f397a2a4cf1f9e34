using UnityEngine;


/// <summary>
/// Castle_ members are 0 to 6 and FangZheng_ members are 7 to 12, grouped by prefix.
/// </summary>
public enum WuJiangSkillType
{
	Castle_WuJiang,//武将技能
	Castle_PoBingLiShangXian,//破兵力上限
	Castle_HuanBingZhong_Bu,//换兵种，步兵改变克制关系
	Castle_HuanBingZhong_JianDao,//换兵种，剑刀兵改变克制关系
	Castle_HuanBingZhong_ShiTou,//换兵种，石头兵改变克制关系
	Castle_ZhangBingShuDu,		//涨兵速度
	Castle_FangYu,  			//防御系数
	
	FangZheng_NoTerrainEffect,//无地形影响
	FangZheng_JiaShu,//加数
	FangZheng_BaoJi,//暴击
	
	FangZheng_GongJi,//攻击
	FangZheng_BingDong,//冰冻
	FangZheng_RanShao,//燃烧
	
	
	
}
