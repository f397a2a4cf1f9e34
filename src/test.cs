/*
 * Polls input each frame and sends the first touch, or the left mouse button when there are no
 * touches, to down, moved and up handlers, whose bodies are empty.
 */
using UnityEngine;

public class test: MonoBehaviour
{
	void Start()
	{

	}
	
	void Update()
	{
		//touch device
		if (Input.touchCount > 0 )
		{
			// Only the first touch is read; the Stationary and Canceled phases call no handler.
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began)
			{
				TouchDown(Input.GetTouch(0).position);
			}
			else if(touch.phase == TouchPhase.Moved)
			{
				TouchMoved(Input.GetTouch(0).position);
			}
			else if (touch.phase ==  TouchPhase.Ended)
			{
				TouchUp(Input.GetTouch(0).position);
			}
		}
		//mouse device (测试用)
		else
		{
			// On Android with no touches, InitTriger runs before the mouse checks.
			if (Application.platform == RuntimePlatform.Android )
			{
				InitTriger();
			}
			//mouse
			if(Input.GetMouseButtonDown(0))
			{
				TouchDown(Input.mousePosition);
			}
			else if(Input.GetMouseButtonUp(0))
			{
				TouchUp(Input.mousePosition);
			}else if (Input.GetMouseButton(0))
			{
				TouchMoved(Input.mousePosition);
			}
			else
			{
				InitTriger();
			}
		}
	}
	
	void InitTriger()
	{
	}
	

	

	void TouchDown(Vector2 touchPoint)
	{

	}
	
	void TouchMoved(Vector2 touchPoint)
	{

	}
	
	void TouchUp(Vector2 touchPoint)
	{

	}
}
