/*
 * Declares None plus three ShiLiType values: Shu, Wei and Wu.
 */
using UnityEngine;


public enum ShiLiType
{
	None,
	Shu,
	Wei,
	Wu,
}
