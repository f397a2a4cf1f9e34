/*
 * Selects one axis, X, Y or Z, for a move effect.
 */
using UnityEngine;


public enum MoveEffectType
{
	X,
	Y,
	Z,
}
