/*
 * Horizontal alignment for shown numbers: Left, Middle or Right.
 */
using UnityEngine;


public enum NumberShowAlign
{
	Left,
	Middle,
	Right,
}
