/*
 * Sets the text mesh's font material color at start, using AppConfig.CastleNameColor when
 * FontColor is fully transparent.
 */
using UnityEngine;

public class Color_3DText : MonoBehaviour {

	public Color FontColor;

	// Use this for initialization
	void Start () 
	{
		TextMesh tm=GetComponent<TextMesh>();
		if(FontColor.a==0)
		{
			tm.font.material.color=AppConfig.CastleNameColor;
		}
		else
		{
			tm.font.material.color=FontColor;
		}
	}
}
