/*
 * Holds the single saved-game record. The first GetInstance call loads it from the file CD under
 * the persistent data path, or builds a fresh one with the initial coin count and marks the game
 * as new. Lookups by ID for generals and map castles return the stored entry or append a locked
 * default. The Save methods change those entries only in memory; SaveAll writes the whole record
 * to disk.
 */
using System.IO;
using System.Collections.Generic;
using DataModel;
using UnityEngine;

//数据管理器，无论是服务器端还是客户端，只要这样设计,将dataMap中的value替换相应的DataModel即可。
public class CommonDataMgr
{
		//文件存盘地址
		private string fileSavePath;
		
		/// <summary>
		/// Non-null after construction, and both inner lists are created if absent, so lookups can
		/// iterate them directly.
		/// </summary>
		private CommonData commondata;
		
		/// <summary>
		/// 全局唯一实例.
		/// </summary>
		private static CommonDataMgr Instance;
		//是否是new一个game
		bool isNew;
		
		private CommonDataMgr ()
		{
				fileSavePath = Path.Combine (Application.persistentDataPath, "CD");
		
				//读取
				if (File.Exists (fileSavePath)) {
						DataModel.Reader reader = new DataModel.Reader (fileSavePath);
						try {
								// A file that exists but reads back null falls through to the
								// fresh-data branch below.
								commondata = (CommonData)reader.Read (new CommonData ());
						} finally {
								reader.Close ();
						}
				}
				
				if (commondata == null) {
						isNew = true;
						commondata = new CommonData ();
						commondata.CoinCount=AppConfig.InitCoinCount;
				} else {
						isNew = false;
				}
		
				if (commondata.WJdatas == null) {
						commondata.WJdatas = new WuJiangDatas ();
				}
				if (commondata.WJdatas.wujiangsData == null) {
						commondata.WJdatas.wujiangsData = new List<WuJiangData> ();
				}
				if (commondata.GKDatas == null) {
						commondata.GKDatas = new GuangKaiDatas ();
				}
				if (commondata.GKDatas.datas == null) {
						commondata.GKDatas.datas = new List<GuangKaiData> ();
				}
		}

		public CommonData ComData {
				get { return commondata;}
		}
		
		/// <summary>
		/// 获取唯一实例.
		/// </summary>
		/// <returns>唯一实例</returns>
		public static CommonDataMgr GetInstance ()
		{
				// The lock ensures that only one instance is created, even if several threads make
				// the first call at the same time.
				lock (typeof(CommonDataMgr)) {
						if (Instance == null)
								Instance = new CommonDataMgr ();
						return Instance;
				}
		}
		
		//判断是否是首次进入
		public bool IsNew ()
		{
				return isNew;
		}
			
		public void SaveAll ()
		{
				// Overwrites the file with the full in-memory record, including default entries
				// that lookups have appended.
				Writer w = new Writer (fileSavePath);
				try {
						w.Write (commondata);
				} finally {
						w.Close ();
				}
		}
		
		//保存武将设置
		public void SaveWuJiangInfo (WuJiang wj)
		{
				// Only the four Init_ fields are copied; the entry's other fields keep their
				// stored values.
				WuJiangData d = getwujiangdata (wj.ID);
				d.Init_InChuZhengList = wj.Init_InChuZhengList;
				d.Init_InChuZhengListIndex = wj.Init_InChuZhengListIndex;
				d.Init_IsBuyed = wj.Init_IsBuyed;
				d.Init_IsLock = wj.Init_IsLock;
		}
	
		//获取武将
		public WuJiangData GetWuJiangData (int id)
		{
				return getwujiangdata (id);
		}
	
		/// <summary>
		/// A missing ID is not an error: a new entry that is locked, not bought and not in the list
		/// is appended and returned, so later calls with that ID return the same object.
		/// </summary>
		WuJiangData getwujiangdata (int id)
		{
				int count = commondata.WJdatas.wujiangsData.Count;
				List<WuJiangData> li = commondata.WJdatas.wujiangsData;
				for (int i = 0; i < count; i++) {
						WuJiangData wjdata = li [i];
						if (wjdata.ID == id) {
								return wjdata;
						}	
				}
		
				WuJiangData data = new WuJiangData ();
				data.ID = id;
				data.Init_IsLock = true;
				data.Init_IsBuyed = false;
				data.Init_InChuZhengList = false;
		
				commondata.WJdatas.wujiangsData.Add (data);
		
				return data;
		}


		//保存建筑的数据
		public void SaveBigMapCastle (UIMapCastle castle)
		{
				// Copies the lock state, success flag and stars into the entry for castle.ID,
				// creating that entry first if it is absent.
				GuangKaiData d = getuimapcastleInfo (castle.ID);
				d.InitIsLock = castle.InitIsLock;
				d.IsAttackSucess = castle.IsAttackSucess;
				d.Stars = castle.Stars;
		}
		//获取建筑
		public GuangKaiData GetUIMapCastleInfo (int id)
		{
				return getuimapcastleInfo (id);
		}
	
		GuangKaiData getuimapcastleInfo (int id)
		{		
				List<GuangKaiData> li = commondata.GKDatas.datas;
				int count = li.Count;
				for (int i = 0; i < count; i++) {
						GuangKaiData gkdata = li [i];
						if (gkdata.ID == id) {
								return gkdata;
						}
				}
		
				// Default for a castle not seen before: locked, not conquered, 0 stars.
				GuangKaiData data = new GuangKaiData ();
				data.ID = id;
				data.InitIsLock = true;
				data.IsAttackSucess = false;
				data.Stars = 0;
				commondata.GKDatas.datas.Add (data);
		
				return data;
		}
		
		
		//--------------共通的东西，用于演示
		
		//获取私匙
		public string getPrivateKey ()
		{
				// Loaded from Resources on every call, without caching.
				TextAsset txt = Resources.Load ("privatekey") as TextAsset;
				return txt.text;
		}
		
}
