using UnityEngine;


/// <summary>
/// Defense is 0, AddBingLi is 1 and BingDong is 2; the default is Defense.
/// </summary>
public enum UIShopDaoJuType
{
	Defense,  //防守技能
	AddBingLi,//上限技能
	BingDong,  //冰冻技能
}
