/*
 * Map tip phases: Rest, Showing, ShowingWithinTime and Hiding.
 */
using UnityEngine;


public enum UIMapTipState
{
	Rest,
	Showing,
	ShowingWithinTime,
	Hiding,
}
