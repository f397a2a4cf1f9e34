/*
 * Fades this object's material in, holds it, fades it out, then loads the "loading" scene, with
 * Update stepping through stages 0, 1 and 2 and writing the alpha each frame.
 */
using UnityEngine;

public class QuDaoLogo : MonoBehaviour {
	
	private int step = 0;
	private float currentAlpha = 0;
	private float time = 1;
	// Use this for initialization
	void Start () {
		SetGameObjectAlpha(this.gameObject,0);
		currentAlpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(step == 0)
		{
			// Rising 0.5 per second, the fade in takes about two seconds; the hold lasts one
			// second and the fade out about one.
			currentAlpha += Time.smoothDeltaTime * 0.5f;
			if(currentAlpha>1)
			{
				currentAlpha = 1;
				step = 1;
			}
		}
		else if(step == 1)
		{
			time -=Time.smoothDeltaTime;
			if(time < 0)
			{
				step = 2;
			}
		}
		else if(step == 2)
		{
			currentAlpha -= Time.smoothDeltaTime;
			if(currentAlpha <= 0.01f)
			{
			  Application.LoadLevel("loading");
			 
			this.gameObject.SetActiveRecursively(false);
			}
		}
		SetGameObjectAlpha(this.gameObject,currentAlpha);
		
		
	}
	
	
	
	void SetGameObjectAlpha(GameObject go,float alphaValue)
	{
		// Alpha goes through _TintColor, so the shader must have that property.
		Color c = go.renderer.material.GetColor("_TintColor");
		c.a = alphaValue;
		go.renderer.material.SetColor("_TintColor",c);
	
	}
}
