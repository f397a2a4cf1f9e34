/*
 * Animates a gesture hint. Init places the object at a start position, alpha and scale, stores
 * per-second rates toward the targets and activates it. Update then steps position, zoom and alpha
 * by those rates until the time runs out, snaps to the targets, and after a further one-second
 * wait calls Stop to deactivate the whole object. DoZoom and DoAlpha let SetZoom and SetAlpha skip
 * their effect without changing the timing. The anchor given to Init decides whether the three
 * text lines are cleared or moved under the top or right position object.
 */
using UnityEngine;


public class UIGesture : MonoBehaviour {
	
	private UIGestureWenZhiAnchor currentAnchor;
	
	public SpriteText Text_Top;
	public SpriteText Text_Middle;
	public SpriteText Text_Bottom;
	
	public bool DoZoom=true;
	public bool DoAlpha=true;
	
	private bool start;
	private float xSpeed ;
	private float ySpeed ;
	private float alphaSpeed ;
	private float zoomSpeed ;
	private float ToAlpha;
	private float ToZoom;
	private Vector3 ToPos;
	private float TotalTime;
	private float WaitingTime;
	private float currentAlpha;
	private float currentZoom;
	/// <summary>
	/// Scale captured in Awake; SetZoom multiplies it, so a zoom of 1 restores the original size
	/// and 2 doubles it.
	/// </summary>
	private Vector3 NormalZoom;
	
	public GameObject GO_RightPos;
	public GameObject GO_TopPos;
	public GameObject GO_WenZhi;
	
	void Awake(){
		NormalZoom=transform.localScale;
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(start==true){
			TotalTime-=Time.deltaTime;
			// On the last frame the object jumps to the exact targets, which removes any drift
			// left by the per-frame steps.
			if(TotalTime<=0){
				transform.position=ToPos;
				
				SetZoom(ToZoom);
				SetAlpha(ToAlpha);
				
				// Keeps the finished hint visible for one more second; the else branch below
				// counts this down and then calls Stop.
				WaitingTime=1;
				start=false;	
			}
			else{
				Vector3 pos=transform.position;
				pos.x += xSpeed *Time.deltaTime;
				pos.y += ySpeed*Time.deltaTime;
				transform.position=pos;
				
				currentZoom+=zoomSpeed*Time.deltaTime;
				SetZoom(currentZoom);
				currentAlpha+=alphaSpeed*Time.deltaTime;
				SetAlpha(currentAlpha);
			}
		}
		else{
			if(WaitingTime>0){
				WaitingTime-=Time.deltaTime;
				if(WaitingTime<=0){
					Stop();
				}
			}
		}
	}
	
	public void Init(Vector3 fromPos,Vector3 toPos,float fromAlpha,float toAlpha,float fromZoom,float toZoom,UIGestureWenZhiAnchor wenzhiAnchor,string txtTop,string txtMiddle,string txtBottom,float time){
		
		currentAnchor=wenzhiAnchor;
		switch(currentAnchor){
		case UIGestureWenZhiAnchor.None:{
			Text_Top.Text = string.Empty;
			Text_Middle.Text = string.Empty;
			Text_Bottom.Text = string.Empty;	
			}break;
		case UIGestureWenZhiAnchor.Top:{
			GO_WenZhi.transform.parent=GO_TopPos.transform;
			GO_WenZhi.transform.localPosition=Vector3.zero;
			Text_Top.Text = txtTop;
			Text_Middle.Text = txtMiddle;
			Text_Bottom.Text = txtBottom;
			}break;
		case UIGestureWenZhiAnchor.Right:{
			GO_WenZhi.transform.parent=GO_RightPos.transform;
			GO_WenZhi.transform.localPosition=Vector3.zero;
			Text_Top.Text = txtTop;
			Text_Middle.Text = txtMiddle;
			Text_Bottom.Text = txtBottom;
			}break;
		}
		

		// Rates are per second: moving x from 0 to 4 with time 2 gives xSpeed 2. The time must be
		// above zero for these rates to be finite.
		xSpeed=(toPos.x-fromPos.x)/time;
		ySpeed=(toPos.y-fromPos.y)/time;
		alphaSpeed=(toAlpha-fromAlpha)/time;
		zoomSpeed=(toZoom-fromZoom)/time;
		
		// Update only changes x and y, so z stays at fromPos.z until the final jump to toPos.
		transform.position=fromPos;
		
		SetAlpha(fromAlpha);
		SetZoom(fromZoom);
		
		currentAlpha=fromAlpha;
		currentZoom=fromZoom;
		
		TotalTime=time;
		ToPos=toPos;
		ToAlpha=toAlpha;
		ToZoom=toZoom;
		
		start=true;
		
		gameObject.SetActiveRecursively(true);
	}
	
	void SetAlpha(float alpha){
		if(DoAlpha){		
			CommonFuns.SetGameObjectAlpha(gameObject,alpha);
		}
	}
	
	void SetZoom(float zoom){
		if(DoZoom){	
			transform.localScale=zoom*NormalZoom;
		}
	}
	
	public void Stop(){
		start=false;
		WaitingTime=0;
		
		gameObject.SetActiveRecursively(false);
	}
}
