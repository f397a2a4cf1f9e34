/*
 * Scope of a WuJiang effect: one Castle or a ShiLi.
 */
using UnityEngine;


public enum WuJiangEffectScope
{
	Castle,
	ShiLi,
}
