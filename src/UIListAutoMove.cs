/*
 * Scrolls a UIScrollList back and forth on its own. After a pause with no touch or mouse press,
 * Update moves ScrollPosition by speed per second in the current direction, clamps it to 0..1, and
 * waits loopInterval again at either end. TouchControl events set the direction from the last
 * swipe.
 */
using UnityEngine;

[RequireComponent(typeof(UIScrollList))]
public class UIListAutoMove : MonoBehaviour {
	
	public float speed;
	public bool loop; 
	public float loopInterval;
	
	private UIScrollList list;
	private float waitingTime;
	private float loopEndTime;
	
	/// <summary>
	/// +1 scrolls toward position 1 and -1 toward 0; the ends and upward or downward swipes flip
	/// it.
	/// </summary>
	private int speedFlag=1;
	
	private Vector3 prepos;
	
	void Start () {
		list=GetComponent<UIScrollList>();
		
		waitingTime=2;
		
		TouchControl t=TouchControl.Instance;
		t.event_TouchDown+=HandleTcevent_TouchDown;
		t.event_TouchUp+=HandleTcevent_TouchUp;
	}

	void HandleTcevent_TouchUp (Vector2 position)
	{
		if(position.y>prepos.y){
			speedFlag=1;
		}
		else{
			speedFlag=-1;
		}
	}

	void HandleTcevent_TouchDown (Vector2 position)
	{
		prepos=position;
	}

	void ezInputDelegate (ref POINTER_INFO ptr)
	{
		waitingTime=2;
	}
	
	public void Reset(){
		waitingTime=loopInterval*2;
		loopEndTime=0;
	}

	void Update () {
		// Any touch or held mouse button restarts the pause, so auto-scrolling runs only while the
		// user leaves the list alone.
		if(Input.touchCount>0 || Input.GetMouseButton(0)){
			waitingTime=loopInterval;
		}
		if(waitingTime>=0){
			waitingTime-=Time.deltaTime;
			if(list.ScrollPosition==1){
				speedFlag=-1;
			}
			else if(list.ScrollPosition==0){
				speedFlag=1;
			}
		}
		else{
			
			float temp=speed*Time.deltaTime*speedFlag+list.ScrollPosition;
			
			if(temp>1){
				temp=1;
			}
			else if(temp<0){
				temp=0;
			}
			
			list.Invalid(temp);
			
			if(temp==1 || temp ==0){
				if(loop){
					waitingTime=loopInterval*1;
				}
				else{
					waitingTime=loopInterval;
				}
			}
		}
	}
}
