/*
 * Declares five BinType values, with None declared last.
 */
using UnityEngine;


public enum BinType
{
	QiangBin,
	DunBin,
	GongBin,

	QiBin,
	CheBin,
	None,
}
