/*
 * Outcome of a fight: Sucess, Fail or None, spelled as declared.
 */
using UnityEngine;

public enum FightResult
{
	Sucess,
	Fail,
	None,
}
