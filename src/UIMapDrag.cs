/*
 * Lets the player drag the big map by touch and keeps it gliding after release. Start turns the
 * screen corners into world points at depth 3 to get the visible width and height. From these it
 * works out the screen-to-world factors and the position limits that keep the map covering the
 * view. It then places the map at its starting corner and subscribes to TouchControl. touchMove
 * moves the map by the finger's travel and stores ten times that step as a speed. touchUp starts
 * the glide in Update, which divides the speed by Slider each frame until both parts fall below
 * 0.02. Dragging and gliding happen only in the BigMap state.
 */
using UnityEngine;

public class UIMapDrag : MonoBehaviour {
	
	public const float DragSpeed=0.28f;//拖动时对应的速度
	
	public const float Margin=0.01f;//留出来的空隙
	
	public const float Slider=1.05f;
	
	public TouchControl touchController;
	//整个界面的主摄像机
	public Camera foreCamera;
	
	//不同平台  不同分辨率下边界
	private float minX;
	private float maxX;
	private float minY;
	private float maxY;
	
	//屏幕和摄像机范围直接的比例
	private float coeffScreen_Camera_X;
	private float coeffScreen_Camera_Y;
	
	private float mapWidth;
	private float mapHeight;
	
	private float cameraWidth;
	private float cameraHeight;
	
	private bool slide;
	private float deltaX;
	private float deltaY;
	private float previousX;
	private float previousY;
	
	// Use this for initialization
	void Start () {
		//计算几个边界
		Vector3 minXY=foreCamera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,3.0f));
		Vector3 maxXY=foreCamera.ScreenToWorldPoint(new Vector3(0,0,3.0f));
		
		mapWidth=transform.localScale.x;
		mapHeight=transform.localScale.y;
		
		// minXY holds the top-right screen corner and maxXY the bottom-left, so these differences
		// are the visible width and height in world units.
		cameraWidth=minXY.x-maxXY.x;
		cameraHeight=minXY.y-maxXY.y;
		
		coeffScreen_Camera_X=cameraWidth/(float)Screen.width;
		coeffScreen_Camera_Y=cameraHeight/(float)Screen.height;
		
		// The map's scale is taken as its world size. With a view from -1 to 1 and a map 5 wide,
		// minX is 1-2.5+0.01 = -1.49 and maxX is 1.49.
		minX=minXY.x-mapWidth/2+Margin;
		maxX=maxXY.x+mapWidth/2-Margin;
		minY=minXY.y-mapHeight/2+Margin;
		maxY=maxXY.y+mapHeight/2-Margin;
		
		SetLeftTopPosition();
		
		touchController.event_TouchDown+=touchDown;
		touchController.event_TouchMove+=touchMove;
		touchController.event_TouchUp+=touchUp;
		
	}
	
	//将地图偏移到左上角
	public void SetLeftTopPosition(){
		Vector3 pos=transform.position;
		pos.x=maxX;
		pos.y=minY;			
		transform.position=pos;	
	}
	
	// Update is called once per frame
	void Update () {
		
		SystemControl s=SystemControl.Instance;
		if(s.CurrentState!=GameState.BigMap){
			return;
		}
		
		if(slide){
			Vector3 pos=transform.position;
			pos.x += (deltaX)*Time.deltaTime;
			pos.y += deltaY*Time.deltaTime;
				
			if(pos.x<minX){			
				pos.x=minX;
			}
			else if(pos.x>maxX){
				pos.x=maxX;
			}
				
			if(pos.y<minY){
				pos.y=minY;
			}
			else if(pos.y>maxY){
				pos.y=maxY;
			}
				
			transform.position=pos;
				
			// Dividing by 1.05 each frame slows the glide by a fixed factor per frame, not per
			// second.
			deltaX=deltaX/Slider;
			deltaY=deltaY/Slider;
				
			if(deltaX<0.02f && deltaX>-0.02f && deltaY<0.02f && deltaY>-0.02f){
				slide=false;
			}
		}
	}
	
	private void touchDown(Vector2 position){
		SystemControl s=SystemControl.Instance;
		if(s.CurrentState!=GameState.BigMap && s.CurrentState !=GameState.BigMapGuanKaInfo){
			return;
		}
		// A new touch stops any glide in progress and starts measuring from this point.
		slide=false;
		previousX=position.x;
		previousY=position.y;
	}

	private void touchMove(Vector2 position){
		
		SystemControl s=SystemControl.Instance;
		if(s.CurrentState!=GameState.BigMap){
			return;
		}
		
		deltaX=(position.x-previousX)*coeffScreen_Camera_X;
		deltaY=(position.y-previousY)*coeffScreen_Camera_Y;
			
			
		Vector3 pos=transform.position;
		pos.x += deltaX;
		pos.y += deltaY;
			
		if(pos.x<minX){			
			pos.x=minX;
		}
		else if(pos.x>maxX){
			pos.x=maxX;
		}
			
		if(pos.y<minY){
			pos.y=minY;
		}
		else if(pos.y>maxY){
			pos.y=maxY;
		}
			
		transform.position=pos;
			
		previousX=position.x;
		previousY=position.y;
		
		// Turns the last step into a per-second glide speed for Update; each move overwrites it,
		// so only the final step before release counts.
		deltaX=deltaX*10;
		deltaY=deltaY*10;
	}
	
	private void touchUp(Vector2 position){
		SystemControl s=SystemControl.Instance;
		if(s.CurrentState!=GameState.BigMap){
			return;
		}
		slide=true;
	}
}
