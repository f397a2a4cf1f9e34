/*
 * Scales an object to the screen's world-space extent at the object's own depth, taken from
 * ScreenCamera in Awake. FullScreen stretches it to that extent, Zoom fits a 320:480 box inside
 * it, and None restores the scale it had at load.
 */
using UnityEngine;

public class ScreenFit : MonoBehaviour {

	public ScreenFitType FitType;
	
	/// <summary>
	/// 使对象充满屏幕，不保持长宽比，但不能使用Reset Transform;
	/// </summary>
	
	public Camera ScreenCamera;
	
	private Vector3 OriScale;
	
	private float minX;
	private float maxX;
	private float minY;
	private float maxY;

	void Awake() {
		
		// The object's screen depth is reused, so both screen corners are projected onto the plane
		// the object sits on.
		Vector3 pos = ScreenCamera.WorldToScreenPoint(this.transform.position);
		
		Vector3 borderpos = ScreenCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, pos.z));
		
		Vector3 borderpos2 = ScreenCamera.ScreenToWorldPoint(new Vector3(0, 0, pos.z));

		minX = borderpos2.x;
		maxX = borderpos.x;
		
		minY = borderpos2.y;
		maxY = borderpos.y;	
		
		OriScale = this.transform.localScale;
		
		Fit(FitType);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public void Fit(ScreenFitType fittype) {
		FitType = fittype;
		switch(FitType) {
		case ScreenFitType.FullScreen:
		{
			
			transform.localScale = new Vector3(maxX - minX, maxY - minY, 1);
			break;
		}
		case ScreenFitType.Zoom:
		{
			float aimWidth = 320;
			float aimheight = 480;
			
			float aimRatio = aimWidth/aimheight;
			
			float screenRatio = Screen.width*1.0f/Screen.height;
			
			// Example: 1080x1920 gives a screen ratio of 0.5625, below 0.667, so the full width is
			// used and the height is scaled by about 0.84.
			if (aimRatio > screenRatio) {
				float realWidth = maxX - minX; 
				float realHeight = (maxY - minY)*(screenRatio/aimRatio);
				transform.localScale = new Vector3(realWidth, realHeight ,1);
			} else {			
				float realHeight = maxY - minY; 
				float realWidth = (maxX - minX)*(aimRatio/screenRatio);
				transform.localScale = new Vector3(realWidth, realHeight ,1);
			}
			break;
		}
			
		case ScreenFitType.None:
		default:
			// None and any unlisted type fall back to the scale recorded in Awake.
			transform.localScale = OriScale;
			break;
		}
	}
}
