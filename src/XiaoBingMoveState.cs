/*
 * None plus four directions: Down, Up, Left and Right.
 */
using UnityEngine;

//小兵的移动状态
public enum XiaoBingMoveState
{
	None,
	Down,
	Up,
	Left,
	Right,
}
