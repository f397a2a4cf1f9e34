/*
 * Slides a message panel down from just above the top of the screen and back up again. Start works
 * out the hidden y, with the panel fully above the view, and the shown y, with its top at the
 * screen edge, using Background's y scale as its height. Show displays the text at once from Rest;
 * if the panel is already out, it queues the text and sends the panel up. The Hiding state in
 * Update then swaps in the queued text and slides the panel down again, or deactivates the object
 * when nothing is queued. A positive time makes the panel hide itself after that many seconds.
 */
using UnityEngine;

/// <summary>
/// 大地图的贴入贴出的消息
/// </summary>
public class UIMapTip : MonoBehaviour {
	
	public Camera foreCamera;
	
	//背景
	public GameObject Background;
	//要显示的文本
	public tk2dTextMesh TextControl;
	
	//上沿要偏移到哪个位置
	private float defaultY;
	//x轴默认是在屏幕的中间
	private float defaultX;
	private float defaultZ;
	//移动到的目标
	private float aimY;
	//要显示的文本
	private string texttoShow;
	private string currentText;
	//在面板上显示的时间
	private float showingTime;
	//移动到目标位置的速度
	private float moveSpeed=1.0f;
	
	private UIMapTipState CurrentState;
	
	private bool show;
	
	
	// Use this for initialization
	void Start () {
		
		Vector3 v=foreCamera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height,this.transform.position.z));
		defaultY=v.y+Background.transform.localScale.y/2;
		defaultX=v.x;
		defaultZ=this.transform.position.z;
		aimY=v.y-Background.transform.localScale.y/2; 
		
		this.transform.position=new Vector3(defaultX,defaultY,defaultZ);
	}
	
	// Update is called once per frame
	void Update () {
		if(show){
			float currentY=this.transform.position.y;
			switch(CurrentState){
			case UIMapTipState.Hiding:
				// The position changes only while the panel is at or below the hidden y; once it
				// reaches that y, the state change below takes over.
				if(currentY<=defaultY){
					currentY+=Time.deltaTime*moveSpeed;
					if(currentY>=defaultY){
						currentY=defaultY;
						
						// An empty queue follows Hide or an expired timer, so the panel stays
						// offscreen and its object is deactivated.
						if(texttoShow==string.Empty){
							CurrentState=UIMapTipState.Rest;
							this.gameObject.SetActiveRecursively(false);
							show=false;
						}
						else{
							//显示schedule指令的消息
							CommonFuns.SetText(TextControl,texttoShow);
							texttoShow=string.Empty;
							
							if(showingTime >0){
								CurrentState=UIMapTipState.ShowingWithinTime;
							}
							else{
								CurrentState=UIMapTipState.Showing;
							}
						}	
					}
					
					Vector3 v=this.transform.position;
					v.y=currentY;
					this.transform.position=v;
				}	
			break;
			case UIMapTipState.Showing:{
				if(currentY>aimY){
					showing();
				}
			}
			break;
			case UIMapTipState.ShowingWithinTime:{
				if(currentY>aimY){
					showing();
				}
				// Counts down even while the panel is still sliding in, so a short time can send
				// it back up before it fully arrives.
				showingTime-=Time.deltaTime;
				if(showingTime<=0){
					CurrentState=UIMapTipState.Hiding;
				}
			}
			break;
			}
		}
	}
	
	private void showing(){
		float currentY=this.transform.position.y;
		currentY-=Time.deltaTime*moveSpeed;
		if(currentY<=aimY){
			currentY=aimY;
		}
		
		Vector3 v=this.transform.position;	
		v.y=currentY;
		this.transform.position=v;
	}
	
	public void Show(string newTip,float time){
		
		show=true;
		// Stored in every state, so a queued message uses this duration when Update shows it after
		// hiding.
		showingTime=time;
		this.gameObject.SetActiveRecursively(true);
		
		switch(CurrentState){
		case UIMapTipState.Rest:{
			
			//显示schedule指令的消息
			CommonFuns.SetText(TextControl,newTip);
			texttoShow=string.Empty;
	
			if(time >0){
				showingTime=time;
				CurrentState=UIMapTipState.ShowingWithinTime;
			}
			else{
				CurrentState=UIMapTipState.Showing;
			}
		}
		break;
		case UIMapTipState.Hiding:{
			this.texttoShow=newTip;
			CurrentState=UIMapTipState.Hiding;
		}
		break;
		case UIMapTipState.Showing:{
			this.texttoShow=newTip;
			CurrentState=UIMapTipState.Hiding;
		}
		break;
		case UIMapTipState.ShowingWithinTime:{
			texttoShow=newTip;
			CurrentState=UIMapTipState.Hiding;
		}
		break;
		}
	}
	
	/// <summary>
	/// Clearing the queue makes the Hiding branch deactivate the panel instead of showing another
	/// message.
	/// </summary>
	public void Hide(){
		CurrentState=UIMapTipState.Hiding;
		texttoShow=string.Empty;
	}
}
