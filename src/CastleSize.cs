/*
 * Three castle size levels: Big, Middle and Small.
 */
using UnityEngine;


public enum CastleSize
{
	Big,
	Middle,
	Small,
}
