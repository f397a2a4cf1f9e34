/*
 * Names None plus nine anchor points, crossing left, right and middle with top, bottom and center.
 */
using UnityEngine;

public enum AnchorState
{
	None,
	
	LeftTop,
	RightTop,	
	MiddleTop,
	LeftBottom,
	RightBottom,
	MiddleBottom,
	LeftCenter,
	RightCenter,
	MiddleCenter,

}
