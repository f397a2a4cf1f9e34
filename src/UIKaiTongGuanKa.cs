/*
 * Holds three tip text fields and calls an Init with an empty body from Start.
 */
using UnityEngine;

public class UIKaiTongGuanKa : MonoBehaviour {
	
	public SpriteText tip1;
	public SpriteText tip2;
	public SpriteText tip3;
	
	// Use this for initialization
	void Start () {
		Init();
	}

	public void Init()
	{
	}
}
