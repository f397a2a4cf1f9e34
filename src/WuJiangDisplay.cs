/*
 * Shows a given name in this object's TextMesh; Reset fetches the component itself if called
 * before Start.
 */
using UnityEngine;

public class WuJiangDisplay : MonoBehaviour 
{
	private TextMesh Display;
	// Use this for initialization
	void Start () 
	{
		Display = GetComponent<TextMesh>();
	}
	
	public void Reset(string wujiangName)
	{
		if (Display == null)
		{
			Display = GetComponent<TextMesh>();
		}
		Display.text = wujiangName;
	}
}
