/*
 * Direction a click moves a WuJiang between the main and ChuZheng lists.
 */
using UnityEngine;

public enum WuJiangItemClickAction
{
	FromMainListToChuZhengList,
	FromChuZhengListToMainList,
}
