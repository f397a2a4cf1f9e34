/*
 * Declares two ItemType values, BingDong and BingLi.
 */
using UnityEngine;

public enum ItemType
{
	BingDong,
	BingLi,
}
