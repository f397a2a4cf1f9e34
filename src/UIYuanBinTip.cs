/*
 * Shows a tip that pops in with a zoom animation, stays for showTime seconds, then shrinks
 * horizontally and deactivates. Init starts each showing, and Update drives the countdown and then
 * the shrink.
 */
using UnityEngine;

public class UIYuanBinTip : MonoBehaviour 
{
	public float showTime;		///<summary> 显示时间
	private ZoomAnimFromZero zero;
	private float currentTime;
	private bool hide;	
	void Start () 
	{
		if (zero == null)
		{
			zero = GetComponent<ZoomAnimFromZero>();
		}
		
	}
	
	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		// Init may run before Start, so the component is fetched here as well.
		if (zero == null)
		{
			zero = GetComponent<ZoomAnimFromZero>();
		}		
		
		zero.Init(0.3f);		
		zero.Play();
		
		currentTime = showTime;		
		gameObject.SetActiveRecursively(true);
		hide = false;
				
	}
		
	
	void Update () 
	{
		if (currentTime > 0)
		{					
			currentTime -= Time.deltaTime;
			if (currentTime <= 0)
			{
				hide = true;
			}
		}
		else if (hide)
		{									
			// With scale x at 1, the shrink takes about 0.9 s of frames to reach 0.1, at which
			// point the object is deactivated.
			Vector3 temp = transform.localScale;
			temp.x -= Time.deltaTime*1f;
			if (temp.x <= 0.1f)
			{				
				hide = false;
				gameObject.SetActiveRecursively(false);				
			}
			else
			{
				transform.localScale = temp;
			}	
		}
	}
}
