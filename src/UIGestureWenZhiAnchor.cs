/*
 * Side a gesture element anchors to: None, Top, Right, Left or Bottom.
 */
using UnityEngine;


public enum UIGestureWenZhiAnchor
{
	None,
	Top,
	Right,
	Left,
	Bottom,
}
