/*
 * How a UI object appears: sliding in from one side, Zoom, or Aplha.
 */
using UnityEngine;


public enum UIGoOccuerType
{
	FromUp,
	FromDown,
	FromLeft,
	FromRight,
	Zoom,//拉近而出
	Aplha,
}
