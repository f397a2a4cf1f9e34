/*
 * Represents one castle on the big map. Init shows the WuJiang art if any castle in the matching
 * Opt_Map has a positive wjID, and the normal art otherwise. It then sets the lock, fight, success
 * and star markers and applies the selection. The static SelectCastle tracks the one highlighted
 * castle. Clicks go to the static ButtonClick, which finds the castle through the button's MyTag.
 * For a locked castle it may open the KaiTong panel; for an unlocked one it saves it as the
 * default, selects it and opens its level info. Unlock and Sucess change the fields and save them
 * through CommonDataMgr.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMapCastle : MonoBehaviour {
	
	public static UIMapCastle SelectCastle;
	
	//普通关卡资源
	public GameObject CastleNormal;
	//五将关卡资源
	public GameObject CastleWuJiang;
	
	//战斗中标记显示状态的东西
	public GameObject FightFlag;
	//成功后标记显示状态的东西
	public GameObject SucessFlag;
	public GameObject Lock;
	
	public GameObject GuangXiao;//选中的时候有一个光效，没选中的时候不显示
	
	//要执行的按钮事件
	public UIButton ButtonEvent;
	
	//星级
	public UIStateToggleBtn StarLevel;
	
	
	public SpriteText Title;
	
	//编号
	public int ID;
	
	//下面信息是初始化信息
	public bool InitIsLock;
	public bool IsAttackSucess;
	public bool IsWuJiangCastle;//是否是武将令关卡
	public int Stars;
	public Map InitMap;
	public string InitCastleName;
	public List<UIMapCastle> InitNextCastles;
	// Use this for initialization
	void Start () {
		// Removing the handler first keeps it from being registered twice on the button.
		ButtonEvent.RemoveValueChangedDelegate(ButtonClick);
		ButtonEvent.AddValueChangedDelegate(ButtonClick);
		Init();
	}
	
	static void ButtonClick(IUIObject obj){
		SystemControl s=SystemControl.Instance;
		
		// Ignores clicks while the level info screen is already open or the system is waiting.
		if(s.CurrentState==GameState.BigMapGuanKaInfo || s.IsWaiting==true){
			return;
		}
		
		if(obj is UIButton){
			UIButton button=obj as UIButton;
			MyTag castleobj=button.GetComponent<MyTag>();
			
			// The button's MyTag points at the castle object, so one static handler can serve
			// every castle.
			UIMapCastle castle=castleobj.Tag_GameObject.GetComponent<UIMapCastle>();
			
			if(castle.InitIsLock){
				if(UIMap.Instance.NeedShowKaiTongGuanKai()){
					s.ShowKaiTongGuanKa();
					MusicManager.Instance.PlayYingXiao_MapGuanKaInfo();
				}
			}
			else{
				//先把选中的关卡记在存档中
				CommonDataMgr commondataMGR=CommonDataMgr.GetInstance();
				commondataMGR.ComData.GKDatas.DefaultGuangKaiID=castle.ID;
				commondataMGR.SaveAll();
				//选中当前城池
				castle.Select();
				//显示关卡信息
				s.ShowBigmapGuanKaiInfo(castle,castle.InitMap);
				//改变其他ui的显示
				UIBigMapMenu.Instance.UICastleSelect(castle);
				//播放音效
				MusicManager.Instance.PlayYingXiao_MapGuanKaInfo();
			}
		}
	}
	
	public void Init(){		
		ButtonEvent.gameObject.active=true;
		
		Title.Text=InitCastleName;
		
		IsWuJiangCastle = false;
		Opt_Map m = MapManager.GetInstance().GetOpt_Map(this.ID);
		for(int i=0;i<m.Castles.Count;i++)
		{
			Opt_Castle c = m.Castles[i];
			if(c.wjID > 0)
			{
				IsWuJiangCastle = true;
				break;
			}
		}
		
		if(IsWuJiangCastle){
			CastleNormal.active=false;
			CastleWuJiang.active=true;
		}
		else{
			CastleNormal.active=true;
			CastleWuJiang.active=false;
		}
		
		//显示
		if(InitIsLock){
			SucessFlag.active=false;
			FightFlag.SetActiveRecursively(false);
			Lock.active=true;
			Title.gameObject.active=false;
			StarLevel.gameObject.active=false;
		}
		else{
			Lock.active=false;
			Title.gameObject.active=true;
			if(IsAttackSucess){
				SucessFlag.active=true;
				FightFlag.SetActiveRecursively(false);
				StarLevel.gameObject.active=true;
				
				// The star count is passed as a state name, so 3 stars selects the toggle state
				// named "3".
				StarLevel.SetToggleState(Stars.ToString());
				
			}
			else{
				SucessFlag.active=false;
				FightFlag.SetActiveRecursively(true);
				StarLevel.gameObject.active=false;
			}
		}
		
		if(SelectCastle==this){
			Select();
		}
		else{
			UnSelect();
		}
	}
	
	//解锁该关卡
	public void Unlock(){
		InitIsLock=false;
		CommonDataMgr mgr=CommonDataMgr.GetInstance();
		mgr.SaveBigMapCastle(this);
		mgr.SaveAll();
	}
	
	//该关卡通过
	public void Sucess(int star){
		
		IsAttackSucess=true;
		
		// Keeps the best result: earning 2 stars after a 3-star clear leaves Stars at 3.
		if(star>Stars){
			Stars=star;
		}
		
		CommonDataMgr commondataMGR=CommonDataMgr.GetInstance();
		commondataMGR.SaveBigMapCastle(this);
		
		//设置玩家下一个攻打的关卡
		if(InitNextCastles!=null && InitNextCastles.Count >0){
			// Only the first listed successor becomes the next selection and the saved default.
			SelectCastle=InitNextCastles[0];
			commondataMGR.ComData.GKDatas.DefaultGuangKaiID=SelectCastle.ID;
		}
		
		commondataMGR.SaveAll();
	}
	
	public void Select(){
		//先取消掉以前选中的
		if(SelectCastle!=null){
			SelectCastle.UnSelect();
		}
		
		if(InitMap!=null){
			InitMap.UICastle=this;
		}
		
		SelectCastle=this;
		GuangXiao.SetActiveRecursively(true);
	}
	
	public void UnSelect(){	
		GuangXiao.SetActiveRecursively(false);
	}
}
