/*
 * Three shop item kinds: WuJiang, DaoJu and JingBi.
 */
using UnityEngine;


public enum ShopItemType
{
	WuJiang,
	DaoJu,
	JingBi,
}
