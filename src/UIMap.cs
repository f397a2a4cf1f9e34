/*
 * Owns the list of map castles and syncs them with the save data in Awake. For a new save it
 * writes every castle and makes the first one the default selection. Otherwise it copies the lock,
 * success and star state from the save into each castle and selects the saved default. It also
 * exposes itself through the static Instance, looks castles up by ID and decides whether the
 * KaiTong panel should appear.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMap : MonoBehaviour {
	
	private CommonDataMgr commondataMgr;
	
	//所有的城池
	public List<UIMapCastle> UIMapCastles;
	
	public static UIMap Instance;
	
	
	void Awake(){
		Instance=this;
		
		commondataMgr=CommonDataMgr.GetInstance();
		if(commondataMgr.IsNew()){				
			//新的档
			
			int temp=UIMapCastles.Count;
			for(int i=0;i<temp;i++){
				commondataMgr.SaveBigMapCastle(UIMapCastles[i]);
			}
			
			//默认设置第一个关卡
			UIMapCastle.SelectCastle=UIMapCastles[0];
			commondataMgr.ComData.GKDatas.DefaultGuangKaiID=UIMapCastles[0].ID;
			
			commondataMgr.SaveAll();
		}
		else{
			//从档中读取
			int defaultGuanKaiID=commondataMgr.ComData.GKDatas.DefaultGuangKaiID;
			
			int temp=UIMapCastles.Count;
			for(int i=0;i<temp;i++){
				UIMapCastle castle=UIMapCastles[i];
				
				if(castle.ID==defaultGuanKaiID){
					UIMapCastle.SelectCastle=castle;
				}

				GuangKaiData data=commondataMgr.GetUIMapCastleInfo(castle.ID);
				castle.InitIsLock=data.InitIsLock;
				castle.IsAttackSucess=data.IsAttackSucess;
				castle.Stars=data.Stars;
			}
			// Falls back to the first castle when no castle matches the saved ID; this needs a
			// non-empty list.
			if(UIMapCastle.SelectCastle==null){
				UIMapCastle.SelectCastle=UIMapCastles[0];
			}
		}
	}
	
	void Start () {
		
	}
	
	public UIMapCastle GetCastle(int id){
		int temp=UIMapCastles.Count;
		for(int i=0;i<temp;i++){
			if(UIMapCastles[i].ID==id){
				return UIMapCastles[i];
			}
		}
		return null;
	}
	
	public void Init(){
		if(UIMapCastles!=null && UIMapCastles.Count>0){
			int temp=UIMapCastles.Count;
			for(int i=0;i<temp;i++){
				UIMapCastles[i].Init();
			}
		}	
	}
	
	//判断要不要显示解通关卡
	public bool NeedShowKaiTongGuanKai(){
		bool isKaiTong=CommonDataMgr.GetInstance().ComData.IsKaiTong;
		if(isKaiTong==false){
			// Checks the first 105 castles. The method returns true only when IsKaiTong is false
			// and none of those castles is still locked.
			int temp=105;
			for(int i=0;i<temp;i++){
				if(UIMapCastles[i].InitIsLock==true){
					return false;
				}
			}
			return true;
		}
		else{
			return false;
		}
	}
}
