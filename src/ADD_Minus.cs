/*
 * Names two choices, Add and Minus, for code that picks between them.
 */
using UnityEngine;


public enum ADD_Minus
{
	Add,
	Minus,
}
