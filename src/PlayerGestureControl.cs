/*
 * Turns touch or mouse input into castle selection and troop orders. Update acts only in four game
 * states and while the system is not waiting. It routes the first touch or the left mouse button
 * to TouchDown, TouchMoved or TouchUp, which raycast from the game camera to find a castle or
 * coin. A press picks a source castle of the current player's side into Castle_ArrowFrom. Dragging
 * sets Castle_ArrowAim, either the castle under the pointer or the one nearest the source among
 * those CastleColliderTriger reports, and draws one pooled arrow to it. Release either swaps the
 * two castles' InitWuJiang or sends troops, then clears selection. Reset must fill the castle
 * table before input is handled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerGestureControl : MonoBehaviour {
	
	public const float ClickLimitDistance = 20;
	
	public static PlayerGestureControl Instance;
	
	public List<Castle> Castles_All = new List<Castle>();
	public Castle Castle_ArrowFrom;
	public Castle Castle_ArrowAim;
	
	
	/// <summary>
	/// Maps each castle GameObject tagged CASTLE to its Castle component; an object not in the
	/// table looks up as null, since Hashtable returns null for a missing key.
	/// </summary>
	private Hashtable kCastleGO_vCastle = new Hashtable();
   
	public List<Arrow> Arrows_All = new List<Arrow>();
	public Castle CurrentTouchUpCastle;
	public Castle CurrentTouchMoveCastle;
	
	/// <summary>
	/// The target last chosen by the nearest-castle search, kept so the arrow is rebuilt only when
	/// that choice changes.
	/// </summary>
	private GameObject AimGo_CastleIndirection;
   
	public SystemControl SystemCtrl;
	
	private Vector2 TouchDownPosition;
	private Vector2 movedPoint = Vector2.zero;
	
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
      Reset();
	}
	
	public void Reset()
	{
		AimGo_CastleIndirection = null;
		
		// Cleared first because Hashtable.Add throws on a key already present, which a second
		// Reset would otherwise hit.
		kCastleGO_vCastle.Clear();
		Castles_All.Clear();
		
		if(Castle_ArrowFrom!=null)
		{
			Castle_ArrowFrom.UnSelect();
			Castle_ArrowFrom = null;
		}
		
		if(Castle_ArrowAim!=null)
		{
			Castle_ArrowAim.UnSelect();
			Castle_ArrowAim = null;
		}
		
		
		GameObject[] gos = GameObject.FindGameObjectsWithTag("CASTLE");
		for(int i=0;i<gos.Length;++i)
		{
			GameObject go = gos[i];
			Castle castle = gos[i].GetComponent<Castle>();
			kCastleGO_vCastle.Add(go,castle);
			Castles_All.Add(castle);
		}
		
		
		ClearArrows();
	}
	
	
	// Update is called once per frame
	void Update () {
		
		
		
		SystemControl _systemctrl = SystemControl.Instance;
		// Input is handled only in these four states; in any other the frame is ignored.
		if(_systemctrl.CurrentState != GameState.Game_WuJiangSetting && _systemctrl.CurrentState != GameState.Game
			&& _systemctrl.CurrentState != GameState.Game_Sucess && _systemctrl.CurrentState!=GameState.GuideSmallMap)
			return;
		//is waiting
		if(_systemctrl.IsWaiting)
		{
			return;
		}
		
		
		// A touch takes precedence; the mouse is read only when no finger is down, and a held
		// button counts as a move each frame.
		if((Input.touchCount>0))
		{
			Touch currentTouch = Input.touches[0];
			if(currentTouch.phase == TouchPhase.Began)
			{
				TouchDown(Input.GetTouch(0).position);
			}
			else if(currentTouch.phase == TouchPhase.Moved)
			{
				TouchMoved(Input.GetTouch(0).position);
			}
			else if(currentTouch.phase == TouchPhase.Ended)
			{
				TouchUp(Input.GetTouch(0).position);
			}
		}
		else
		{
			if(Input.GetMouseButtonDown(0))
			{
				TouchDown(Input.mousePosition);
				// A press released within the same frame is a release too.
				if(Input.GetMouseButtonUp(0))
					TouchUp(Input.mousePosition);
			}
			else if(Input.GetMouseButtonUp(0))
			{
				TouchUp(Input.mousePosition);
			}
			else if(Input.GetMouseButton(0))
			{
				TouchMoved(Input.mousePosition);
			}
		}
	}
	
	void TouchDown(Vector2 touchPoint)
	{
		  
		// Collision results from the previous drag are dropped before a new press.
		if(CastleColliderTriger.Instance !=null)
		  CastleColliderTriger.Instance.Reset();
	     
		GameObject go = GetTouchPointGameObject(touchPoint);
		if(go!=null) 
		{
			if(go.tag == "CASTLE")
			{
				 // With no source yet, the pressed castle becomes the source only if it belongs to
				 // the current player's side.
				 if(Castle_ArrowFrom == null) {
						Castle castle = (Castle) kCastleGO_vCastle[go];
						
						if(castle != null && castle.Config == SystemCtrl.CurrentPlayerShiLi)
						{
							Castle_ArrowFrom = castle;
							castle.Select();
						}
						
						TouchDownPosition = touchPoint;
					}
					else
					{
						// With a source held, another castle becomes the target: any castle in the
						// Game state, only an own castle in Game_WuJiangSetting, and none in the
						// other two states.
						Castle castle = (Castle) kCastleGO_vCastle[go];
						if(castle != null && castle != Castle_ArrowFrom)
						{
							if(SystemControl.Instance.CurrentState == GameState.Game  ||(castle.Config == SystemCtrl.CurrentPlayerShiLi && SystemControl.Instance.CurrentState == GameState.Game_WuJiangSetting))
							{
								Castle_ArrowAim = castle;
								castle.Select();
							}
						}
				}
			}
			else if(go.tag == "GOLD")
			{
				Coin cc = go.GetComponent<Coin>();
			    cc.Get();
				MusicManager.Instance.PlayYingXiao_Gold();
			}
		}
		else
		{
			
			// A press on empty space drops the target but keeps the source.
			if(Castle_ArrowAim!=null)
			{
			    Castle_ArrowAim.UnSelect();
			   Castle_ArrowAim = null;
			}
		}
	}
	
	void TouchUp(Vector2 touchPoint)
	{
		GameObject go = GetTouchPointGameObject(touchPoint);
		Castle castle = null;
		if(go != null && go.tag == "CASTLE")
		{
			castle = (Castle) kCastleGO_vCastle[go];
		}
		
		// In Game_WuJiangSetting a release with both castles chosen swaps their InitWuJiang; if
		// the target had none, the source ends up with none. Each castle is rebuilt after its new
		// value is set.
		if(SystemControl.Instance.CurrentState == GameState.Game_WuJiangSetting)
		{
			if(Castle_ArrowFrom != null && Castle_ArrowAim!=null)
			{
				Castle from = Castle_ArrowFrom;
				Castle aim = Castle_ArrowAim;
				
				if(aim.InitWuJiang == null)
				{
					aim.InitWuJiang = from.InitWuJiang;
					aim.Init(false);
					aim.Reset(false);
					
					
					from.InitWuJiang = null;
					from.Init(false);
					from.Reset(false);
				}
				else
				{
					GameObject temp = aim.InitWuJiang;
					
					aim.InitWuJiang = from.InitWuJiang;
					aim.Init(false);
					aim.Reset(false);
					
					
					from.InitWuJiang = temp;
					from.Init(false);
					from.Reset(false);
				}
				
				ClearSelect();
			}
		}
		else
		{

			if(Castle_ArrowFrom != null && Castle_ArrowAim!=null)
			{
				// Otherwise a full pair sends troops from source to target, sized by
				// GetChuBingCount.
				Castle_ArrowFrom.ChuBing(GetChuBingCount(Castle_ArrowFrom),Castle_ArrowAim);
				ClearSelect();
				ClearArrows();
			}
			else
			{
				// Without a full pair, releasing on an own castle keeps it as source, so a later
				// tap on another castle can target it; releasing anywhere else drops all selection
				// and arrows.
				if(castle != null && castle.Config == SystemControl.Instance.CurrentPlayerShiLi)
				{
					Castle_ArrowFrom = castle;
					Castle_ArrowFrom.Select();
				}
				else
				{
					ClearArrows();
					ClearSelect();
				}
			}
		}
		if(CastleColliderTriger.Instance !=null)
		CastleColliderTriger.Instance.Reset();
	}
	
	void TouchMoved(Vector2 touchPoint)
	{
		// Stored before the state check, so the point stays current even while dragging is
		// ignored.
		movedPoint = touchPoint;
		
		if(SystemControl.Instance.CurrentState != GameState.Game)
		{
			return;
		}
		if(Castle_ArrowFrom!=null && CastleColliderTriger.Instance !=null)
        {
			Castle from = Castle_ArrowFrom;
			
            // The source's world position is projected to the screen so CastleColliderTriger gets
            // both points in screen coordinates.
            Vector3 from2d = SystemControl.Instance.GameCamera.WorldToScreenPoint(from.transform.position);
		    CastleColliderTriger.Instance.Init(from2d,movedPoint);
        }
		 
		
		GameObject go = GetTouchPointGameObject(touchPoint);
		
		Castle castle = null;
		if(go != null && go.tag == "CASTLE")
		{
			castle = (Castle) kCastleGO_vCastle[go];
		}
		
		// A drag that started off a castle takes the first own castle it passes over as source.
		if(Castle_ArrowFrom == null)
		{
	
			if(castle != null && castle.Config == SystemControl.Instance.CurrentPlayerShiLi)
			{

				SelectCastle(castle);
				Castle_ArrowFrom = castle;
			}
		}
		else
		{
			if(castle!=null)
			{
				// This runs before the comparison and sets CurrentTouchMoveCastle to null, so the
				// test only excludes the source, and hovering a castle rebuilds its highlight and
				// arrow on every move.
				ClearCurrentTouchMoveCastle();
				if(castle != CurrentTouchMoveCastle  && castle != Castle_ArrowFrom)
				{
					if(Castle_ArrowAim!=null)
			           Castle_ArrowAim.UnSelect();
					Castle_ArrowAim =castle;
					CurrentTouchMoveCastle = castle;
					castle.Select();
					
					ClearArrows();
					Castle from = Castle_ArrowFrom;
					
					GameObject _arrowGo = SystemCtrl.GetGO_Arrow();
				    Arrow _arrow = _arrowGo.GetComponent<Arrow>();
				    _arrow.Init(from.transform,castle.transform);
                    Arrows_All.Add(_arrow);
				}
				
			}
			else
			{
				// Off any castle, the castles from GetColliderCastle are searched with the source
				// removed, and the one nearest the source in world distance is taken: at distances
				// 5 and 3 the second wins.
				List<GameObject> colliderCastles = null;
				if(CastleColliderTriger.Instance !=null)
				   colliderCastles = CastleColliderTriger.Instance.GetColliderCastle();
				   
				
				List<GameObject> gos = null;
				gos = colliderCastles;
				
				if(gos!=null)
				gos.Remove(Castle_ArrowFrom.gameObject);
				
				if(gos!=null && gos.Count > 0)
				{
				    GameObject nearGo = gos[0];
					float minDis = Vector3.Distance(nearGo.transform.position,Castle_ArrowFrom.gameObject.transform.position);
					for(int i=1, length = gos.Count;i<length;++i)
					{
						GameObject _go = gos[i];
						float tempDis = Vector3.Distance(_go.transform.position,Castle_ArrowFrom.gameObject.transform.position);
						if(tempDis< minDis)
						{
							nearGo = gos[i];
							minDis = tempDis;
						}
					}
					
					// Highlight and arrow change only when the nearest castle changes.
					if(nearGo!=AimGo_CastleIndirection)
					{
						if(Castle_ArrowAim!=null)
				          Castle_ArrowAim.UnSelect();
						
						AimGo_CastleIndirection = nearGo;
						Castle_ArrowAim =(Castle)kCastleGO_vCastle[nearGo];
						
						
					   Castle_ArrowAim.Select();
				
						
						ClearArrows();
						Castle from = Castle_ArrowFrom;
				
						GameObject _arrowGo = SystemCtrl.GetGO_Arrow();
				        Arrow _arrow = _arrowGo.GetComponent<Arrow>();
				        _arrow.Init(from.transform,AimGo_CastleIndirection.transform);
                        Arrows_All.Add(_arrow);
					}
				}
				else
				{
					// With nothing found, the searched target is forgotten so the next one found
					// is taken again, and arrows are removed.
					AimGo_CastleIndirection = null;
					ClearCurrentTouchMoveCastle();
					ClearArrows();
				}
			}
		}
		
	}
	
	void ClearCurrentTouchMoveCastle()
	{
		if(CurrentTouchMoveCastle!=null)
		{
			// The source keeps its highlight even when it was also the hovered castle.
			if(CurrentTouchMoveCastle!=Castle_ArrowFrom)
			{
				CurrentTouchMoveCastle.UnSelect();
			}
			// A target taken by hovering goes with its highlight and arrow.
			if(CurrentTouchMoveCastle==Castle_ArrowAim)
			{
				Castle_ArrowAim = null;
			}
			CurrentTouchMoveCastle = null;
			ClearArrows();
		}
	}
	
	public void ClearArrows()
	{
		// Arrows go back to the pool rather than being destroyed, and the list is emptied so the
		// next call does not free them again.
		MyPool pool =  MyPool.GetInstance();
		
		lock(Arrows_All)
		{
		  for(int i=0;i<Arrows_All.Count;++i)
		  {
			  pool.FreeGameObject(Arrows_All[i].gameObject);
		  }
		 Arrows_All.Clear();
		}
	}
	
	GameObject GetTouchPointGameObject(Vector2 touchPoint)
	{
		Camera ca = SystemCtrl.GameCamera;
       
		
		Ray ray =  ca.ScreenPointToRay(touchPoint);
      
		// CurrentTouchUpCastle is cleared on every raycast.
		CurrentTouchUpCastle = null;
		RaycastHit hit;
	    // Only the first collider hit within 100 units of the camera counts.
	    if(Physics.Raycast(ray,out hit,100) )
		{
           return hit.collider.gameObject;
		}
		return null;
	}
	
	public void ClearSelect()
	{
		
		// Unselects every castle the control holds and nulls its reference; fields already null
		// are skipped.
		if(Castle_ArrowFrom!=null)
		{
			Castle_ArrowFrom.UnSelect();
			Castle_ArrowFrom = null;
		}
		
		if(Castle_ArrowAim!=null)
		{
			Castle_ArrowAim.UnSelect();
			Castle_ArrowAim = null;
		}
		
		if(CurrentTouchMoveCastle!=null)
		{
			CurrentTouchMoveCastle.UnSelect();
			CurrentTouchMoveCastle = null;
		}
		
		if(CurrentTouchUpCastle!=null)
		{
			CurrentTouchUpCastle.UnSelect();
			CurrentTouchUpCastle = null;
		}
		
	}
	
	
	void TouchUnSelectCastle()
	{
		ClearSelect();
		ClearArrows();
	}
	
	void SelectCurrentCastle()
	{
		SelectCastle(this.CurrentTouchUpCastle);

	}
	
	void SelectCastle(Castle castle)
	{
		// A null castle is ignored.
		if(castle!=null)
		{
		castle.Select();
		}
	}
	
	void SelectAllPlayerCastle()
	{
		for(int i=0;i<Castles_All.Count;++i)
		{
			if(Castles_All[i].Config == SystemCtrl.CurrentPlayerShiLi)
			{
				SelectCastle(Castles_All[i]);
			}
		}
	}
	
	int GetChuBingCount(Castle castle)
	{
		if(castle!=null)
		{
			// Under 100 troops all are sent; from 100 up, a share of AppConfig.ChuBingPercent,
			// truncated: 80 sends 80, and 250 with a share of 0.5 sends 125.
			if(castle.CurrentBingLiCount < 100)
			{
				return castle.CurrentBingLiCount;
			}
			else
			{
				return (int)(castle.CurrentBingLiCount * AppConfig.ChuBingPercent);
			}
		}
		return 0;
	}
	
}
