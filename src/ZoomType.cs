/*
 * Axes a zoom scales: X only, Y only, or both.
 */
using UnityEngine;


public enum ZoomType
{
	X,
	Y,
	XY,
}
