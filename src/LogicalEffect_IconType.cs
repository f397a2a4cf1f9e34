/*
 * Three icon kinds for logical effects: Attack, Bing and Speed.
 */
using UnityEngine;


public enum LogicalEffect_IconType
{
	Attack,
	Bing,
	Speed,
}
