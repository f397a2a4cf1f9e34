/*
 * Grows an object's scale on X, Y or both from zero up to target values, then raises
 * event_ZoomAnimEnd. Init zeroes the chosen axes and derives speeds from the duration, and Play
 * starts growth in Update. Without Init, Play grows from the current scale at the default 0.1 per
 * second.
 */
using UnityEngine;


public class ZoomAnimFromZero : MonoBehaviour {

	
	public ZoomType zoomType;
	public float AimZoomX;
	public float AimZoomY;
	public float AimZoomZ;
	
	// 时间长度
	private float zoomTime = 0.3f;
	private float zoomSpeedX = 0.1f;
	private float zoomSpeedY = 0.1f;
	
	
	/// <summary>
	/// Raised once per run, on the frame the target is reached.
	/// </summary>
	public event delegate_ZoomAnimEnd event_ZoomAnimEnd;
		
	private bool beginPlay;
	


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (beginPlay) {
			switch (zoomType) {
				case ZoomType.X:
					Vector3 tempx = transform.localScale;
					tempx.x += Time.deltaTime * zoomSpeedX;
					// Overshoot is clamped to the target, and playback stops before the event
					// fires.
					if (tempx.x >= AimZoomX) {
						tempx.x = AimZoomX;
						beginPlay = false;
						
						if (event_ZoomAnimEnd != null) {
							event_ZoomAnimEnd();
						}
								
					}
					transform.localScale = tempx;
					break;
				case ZoomType.Y:
					Vector3 tempy = transform.localScale;
					tempy.y += Time.deltaTime * zoomSpeedY;
					if (tempy.y >= AimZoomY) {
						tempy.y = AimZoomY;
						beginPlay = false;
						
						if (event_ZoomAnimEnd != null) {
							event_ZoomAnimEnd();
						}
								
					}
					transform.localScale = tempy;
					break;
				case ZoomType.XY:
					Vector3 tempxy = transform.localScale;
					tempxy.x += Time.deltaTime * zoomSpeedX;
					tempxy.y += Time.deltaTime * zoomSpeedY;
					// Stops as soon as either axis reaches its target and snaps both; with unequal
					// durations per axis that would cut one short, but both here share zoomTime.
					if (tempxy.x >= AimZoomX || tempxy.y >= AimZoomY) {
						tempxy.x = AimZoomX;
						tempxy.y = AimZoomY;
						beginPlay = false;
						
						if (event_ZoomAnimEnd != null) {
							event_ZoomAnimEnd();
						}
					}
					transform.localScale = tempxy;
					break;
			}
		}
	}
	
	
	public void Init(float zoomtime) {
	
		beginPlay = false;
		
		zoomTime = zoomtime;
		
		Vector3 scale = transform.localScale;
		
		if (zoomType == ZoomType.X) {
			scale.x = 0;
			// Example: AimZoomX 1.2 over 0.3 s gives 4 per second, so the target is reached after
			// about 0.3 s of frames.
			zoomSpeedX = AimZoomX/zoomTime;
		} else if (zoomType == ZoomType.Y) {
			scale.y = 0;
			zoomSpeedY = AimZoomY/zoomTime;
		} else if (zoomType == ZoomType.XY) {
			scale.x = 0;
			scale.y = 0;
			zoomSpeedX = AimZoomX/zoomTime;
			zoomSpeedY = AimZoomY/zoomTime;
		}
		transform.localScale = scale;
	}
	
	
	public void Play() {
		
		// Growth continues from the current scale, so calling Init first gives a run from zero.
		beginPlay = true;
	}	
}
