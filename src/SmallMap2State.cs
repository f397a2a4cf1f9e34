/*
 * Three SmallMap2State steps, in declared order: Prepare, ShowKongCheng, ShowBingZhongXiangKe.
 */
using UnityEngine;


public enum SmallMap2State
{
	Prepare,

	ShowKongCheng,

	ShowBingZhongXiangKe,
}
