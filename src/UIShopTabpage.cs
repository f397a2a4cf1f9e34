/*
 * Shop tab pages, named like ShopItemType: WuJiang, DaoJu, JingBi.
 */
using UnityEngine;


public enum UIShopTabpage
{
	WuJiang,
	DaoJu,
	JingBi,
}
