/*
 * Declares five AIAction cases, from NoneCastle through OtherNoAI.
 */
using UnityEngine;


public enum AIAction
{
	NoneCastle,
	NoneAndOther,
	NoneAndOtherNoAI,
	

	Other,
	OtherNoAI,
	
	
}
