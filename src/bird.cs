/*
 * Animates a bird that rests for a random time, flies left to a limit, reappears at the right and
 * flies back to its start. Tapping it ends the rest early. Update switches between the rest
 * countdown and the flight, and HitCheck, driven by the TouchControl event, calls Fly.
 */
using UnityEngine;

public class bird : MonoBehaviour 
{
	
	private tk2dAnimatedSprite Sprite;
	public TouchControl tc;	
	private Vector3 oriPos;
	private bool isFly =false;
	private bool isReturn = false;
	private float limitx = -0.15f;//飞出的x坐标极限
	private float speed=0.002f;//飞行速度
	private float restTime = -1;
	// Use this for initialization
	void Start () 
	{
		Sprite = GetComponent<tk2dAnimatedSprite>();
		oriPos = transform.localPosition;		
		tc.event_TouchUp += HandleTcevent_TouchUp;
		// Integer Random.Range excludes the maximum, so each rest lasts 5 to 19 seconds.
		restTime = Random.Range(5,20);
	}

	void HandleTcevent_TouchUp (Vector2 position)
	{
		HitCheck(position);
	}

	// Update is called once per frame
	void Update () 
	{
		if (isFly)
		{
			if (Sprite.isPlaying() == false)
			{
				CommonFuns.Playtk2dAnim_ByName(Sprite,"Bird");				
			}			
			///第1步，飞出去
			Vector3 newPos = transform.localPosition;
			newPos.x -= Time.deltaTime*speed;
			// Past limitx the bird wraps to x 0.12 and enters the return leg. Crossing oriPos.x
			// after that snaps it home and restarts the rest timer.
			if (newPos.x < limitx)
			{			
				isReturn = true;
				newPos.x = 0.12f;
			}					
			else if (isReturn && newPos.x < oriPos.x)
			{							
				newPos.x = oriPos.x;				
				isFly = false;
				isReturn = false;
				Sprite.Stop();
				restTime = Random.Range(5,20);
			}			
			transform.localPosition = newPos;
		}
		else
		{
			restTime -= Time.deltaTime;
			if (restTime <= 0)
			{
				Fly();
			}
		}			
	}
	void Fly()
	{
		if (!isFly)
		{
			isFly = true;
			isReturn = false;
		}
	}
	/// <summary>
	/// 点击判断，判断小鸟是否被点到，如果被点到则飞走
	/// </summary>
	/// <param name="touchPoint"></param>
	private void HitCheck(Vector2 touchPoint)
	{
		Camera cam = SystemControl.Instance.UICamera;
		Ray ray = cam.ScreenPointToRay(touchPoint);
		RaycastHit hit;
		// Only a ray hit on this object's own collider, within 100 units of the UI camera, starts
		// the flight.
		if (Physics.Raycast(ray,out hit,100))
        {
        	GameObject go = hit.collider.gameObject;		        			        	        
			if (go == gameObject)
			{
				CommonFuns.Playtk2dAnim_ByName(Sprite,"Bird");
				Fly();		
			}
        }
	}
}
