/*
 * A Unity MonoBehaviour singleton that coordinates the game's screens through the GameState held
 * in CurrentState. UI buttons and other components call public methods such as OpenUIMap,
 * ContinueGame, PauseGame, GameSucess and GameFail. These methods show and hide panels, open or
 * dispose the current Map and set the next state. Each frame, Update reads the back and home keys
 * and then advances work tied to the current state, such as fog fades or the success sequence. It
 * shares a short IsWaiting debounce with LateUpdate. The class also wraps object-pool lookups by
 * string key, coin bookkeeping in CommonDataMgr and payment and analytics calls through
 * AndroidPlugins.
 */
using System;
using UnityEngine;

public class SystemControl : MonoBehaviour
{
	/// <summary>
	/// Identifier strings; in this class ConstFangZheng and ConstEffect serve as object-pool keys,
	/// so any getter or preload using them shares one pool.
	/// </summary>
	public const string ConstCastle = "CASTLE";
	public const string ConstCoin = "GOLD";
	public const string ConstFangZheng = "FANGZHENG";
	public const string ConstYanWu = "Fighting_YanWu";
	public const string ConstRunHuiCen = "Run_Dust";
	public const string ConstEffect = "EFFECT";
	public const string ConstCastleDir = "CASTLE_DIR";
	public const string ConstTerrainEffect_ShaMoXianJing = "TERRAINEFFECT_SHAMO";
	public const string ConstTerrainEffect_CaoDiXianJing = "TERRAINEFFECT_CAODI";
	public const string ConstTerrainEffect_XueDiXianJing = "TERRAINEFFECT_XUEDI";
	
	public const int Collider_FangZheng_FangZheng = 1;
	public const int Collider_FangZheng_Castle = 2;
	
	
	/// <summary>
	/// Length in seconds of the input debounce started by InitIsWaiting; Update counts
	/// iswaitingTime down from this value and clears IsWaiting when it reaches zero.
	/// </summary>
	private const float iswaitingTimeConst = 0.2f;
	
	/// <summary>
	/// Assigned in Awake; other components and DaoJu_AddBingLi reach this controller through it, so
	/// it is valid only after this object's Awake has run.
	/// </summary>
	public static SystemControl Instance;
	
	public Camera UICamera;
	//UI外部摄像机
	
	public GameState CurrentState;
	
	/// <summary>
	/// Reset whenever a level map is opened or play starts, so gesture state from the previous
	/// screen does not carry over.
	/// </summary>
	public PlayerGestureControl playerGestureCtrl;
	
	public GameObject Prefab_FangZheng;
	
	public GameObject Prefab_XiaoBing;
	
	public GameObject Prefab_Arrow;
	
	public GameObject Prefab_Effect;
	
	public GameObject Prefab_LogicalEffect;
	
	public GameObject Prefab_BeiKeEffect;
	
	public GameObject Prefab_Fire;
	
	public GameObject Prefab_Ice;
	
	public GameObject Prefab_CastleBigRing;
	
	public GameObject Prefab_CastleMiddleRing;
	
	public GameObject Prefab_CastleSmallRing;
	
	public GameObject Prefab_FireworkBlue;
	public GameObject Prefab_FireworkRed;
	public GameObject Prefab_FireworkGreen;
	
	public GameObject Prefab_GameSucessUnlockItem;
	
	public GameObject Prefab_ShopWuJiangItem;
	
	public GameObject Prefab_ShopWuJiangRow;
	
	public GameObject Prefab_Coin;
	
	public GameObject Prefab_BigMapWuJiangItem;
		
	public GameObject Prefab_BigMapWuJiangChuZheng;
	
	public GameObject Prefab_BigMapWuJiangRow;
	
	public GameObject Prefab_WuJiangSkillAnim;
	
	public GameObject Prefab_AIConfig;
	
	public GameObject Prefab_Castle;
	
	public GameObject Prefab_AIYuanBing;
	
	public GameObject Prefab_Occupation;
	
	public GameObject Preafb_Map;
	
	public GameObject Prefab_TerrainEffect_ShaMo;
	
	public GameObject Prefab_TerrainEffect_CaoDi;
	
	public GameObject Prefab_TerrainEffect_XueDi;
	
	//Map 的Parent
	public GameObject MapParent;
	
	public GameObject UI_GO_MainMenu;
	
	public GameObject UI_GO_GameUI;
	
	public GameObject UI_GO_GameUI_ItemBingLi;
	
	public GameObject UI_GO_GameUI_ItemBingDong;
	
	public GameObject UI_GO_PauseUI;
	
	public GameObject UI_Go_BigMap;
	
	public GameObject UI_Go_BigMapBorder;
	
	public GameObject UI_Go_GameSucess;
	
	public GameObject UI_Go_GameFail;
	
	public GameObject UI_Go_Shop;
	
	public GameObject UI_Go_Fog;
	
	public GameObject UI_Go_Help;
	
	public GameObject UI_Go_About;
	
	public GameObject UI_Go_End;

	public GameObject UI_Go_QueryExit;
	
	public GameObject Game_Go_Fog;

	public GameObject UI_Go_ShopDetailItemWenZhi;
	
	public GameObject UI_GO_ShopJiFei;
	
	public GameObject UI_GO_KaiTongGuangKa;
	
	public GameObject UI_GO_JuBen_End;
	
	public GameObject UI_GO_TeJia;
	
	public OAControl oaControl;
	
	public ObstacleGridComponent GridComponent;
	
	public GameObject UI_Go_WuJiangXuanZhe;
	
	public GameObject UI_Go_BigMapGuangKaDetail;
	
	public GameObject UI_Go_GuideInfo;
	
	public GameObject UI_Go_MapTip;
	
	public GameObject UI_Go_YuanBinTip;
	
	public GameObject UI_Go_GameStartTip;
	
	private UIGameStartTip gameStartTip;
	
	private UIMapTip uimapTip;
	
	public GameObject UI_GameTip;
	
	private UIMapTip uigameTip;
	
	public UIMapCastle UICastle_KaiTongGuanKa;
	
	public UIGesture UI_Gesture;
	
	public UIGesture UI_Gesture_Game;
	
	/// <summary>
	/// Cached in Start from UI_Go_Fog and Game_Go_Fog; the fog helpers animate their alpha and
	/// toggle their active flag.
	/// </summary>
	private tk2dSprite Sprite_Fog_UI;
	
	private tk2dSprite Sprite_Fog_Game;
	
	/// <summary>
	/// Searched by GetConfig; element 0 is the fallback for a type that no entry matches.
	/// </summary>
	public ShiLiConfig[] ShiLiConfigs;
	
	/// <summary>
	/// DaoJu_AddBingLi and DaoJu_BingDong compare castle configs to this and CurrentNoneShiLi by
	/// reference to tell player, neutral and enemy castles apart.
	/// </summary>
	public ShiLiConfig CurrentPlayerShiLi;
	
	public ShiLiConfig CurrentNoneShiLi;

	public PathManagerComponent PathManager;
	
	public MyPool poolIns;
	
	public Camera GameCamera;
	
	public UI_GameCooridateChange UIGoldCooridate;

	public Map GuideMap1;
	
	public Map GuideMap2;

	public WuJiangManager wuJiangMgr;
	
	/// <summary>
	/// Stage of the success sequence run by doUpdate_Gamesucess: 0 runs the one-time setup, 1
	/// spawns fireworks. SetStausToSucess puts it back to 0.
	/// </summary>
	private int TaskIndex = 0;//0 显示结算画面 1 播放烟花1
	
	
	private float WaitingTime = 0f;
	
	/// <summary>
	/// Seconds left until the next firework while in Game_Sucess; refilled with
	/// AppConfig.FireworkTimeInterval after each spawn attempt.
	/// </summary>
	private float FireworkTime = 0f;
	
	private float fireWorkTimeIntervalConst = 5f;
	
	private float fireWorkTimeInterval = 0.5f;
	
	/// <summary>
	/// Colour index of the last firework. ShowFirework compares the new random draw with it, so two
	/// fireworks in a row never share a colour.
	/// </summary>
	private int preIndex = -1;
	
	/// <summary>
	/// Map last opened or shown in the level detail panel. GameSucess falls back to it when passed
	/// null, and OpenUIMap clears it.
	/// </summary>
	private Map CurrentMap = null;
	
	/// <summary>
	/// World-space screen bounds computed once in Start from the game camera at distance 3.
	/// </summary>
	public float border_minx;
	
	public float border_maxx;
	
	/// <summary>
	/// The y bounds hold world z coordinates, not y.
	/// </summary>
	public float border_miny;
	public float border_maxy;
	
	private CommonDataMgr cmmnDataMgr;
	
	private MapManager mapMgr;
	
	/// <summary>
	/// True for iswaitingTimeConst seconds after InitIsWaiting. LateUpdate ignores input while it
	/// is set, so the tap that opened the level detail panel does not also close it.
	/// </summary>
	public bool IsWaiting = false;
	private float iswaitingTime = 0f;
	
	public SystemControl()
	{
		
	}
	
	
	/// <summary>
	/// Unity runs Awake before any Start, so Instance and the cached managers are ready for other
	/// components' Start methods.
	/// </summary>
	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Instance = this;
		poolIns = MyPool.GetInstance();
		cmmnDataMgr = CommonDataMgr.GetInstance();
		mapMgr = MapManager.GetInstance();
	}
	
	void Start ()
	{
		#region 检测PDA官方提供的签名
		// On Android, the signature reported by the plugin is compared with the text asset
		// keysign, with both trimmed. If the plugin returns null or the values differ, the app
		// quits and Start returns before any UI setup.
		if( Application.platform == RuntimePlatform.Android ) {
			string realsign = AndroidPlugins.Instance.GetSign();
			if (realsign!=null)
				realsign = realsign.Trim();
			
			TextAsset signtext = Resources.Load("keysign", typeof(TextAsset)) as TextAsset;
			string mysign = signtext.text.Trim();
			Debug.Log("currentSign: "+realsign + "  mysign : " + mysign);
			if(realsign != mysign)
			{
				Debug.Log("sign != mysign");
				Application.Quit();
				return;
			}
		}
		
		#endregion
		// A camera is needed before the border computation below, so the main camera is used when
		// none is assigned.
		if (GameCamera==null) {
			GameCamera = Camera.main;
		}

		//初始化UI  把所有UI置为不显示
		HideUIGo(UI_GO_GameUI);
		// Together with the call above, this starts every panel hidden. HideUIGo skips null
		// fields, so unassigned panels do not throw here.
		HideUIGo(UI_GO_PauseUI);
		HideUIGo(UI_Go_GameFail);
		HideUIGo(UI_Go_GameSucess);
		HideUIGo(UI_Go_Fog);
		HideUIGo(UI_Go_Shop);
		HideUIGo(UI_Go_WuJiangXuanZhe);
		HideUIGo(UI_Go_BigMapGuangKaDetail);
		HideUIGo(UI_Go_BigMap);
		HideUIGo(UI_Go_GuideInfo);
		HideUIGo(UI_Go_MapTip);
		HideUIGo(UI_GameTip);
		HideUIGo(UI_GO_ShopJiFei);
		HideUIGo(UI_GO_KaiTongGuangKa);
		HideUIGo(UI_Go_GameStartTip);
		HideUIGo(UI_Go_Help);
		HideUIGo(UI_Go_About);
		HideUIGo(UI_Go_End);
		HideUIGo(UI_Go_YuanBinTip);
		HideUIGo(UI_GO_JuBen_End);
		HideUIGo(UI_Go_QueryExit);
		HideUIGo(UI_GO_TeJia);

		// These lookups dereference the fog and tip objects without null checks, so these fields
		// must be assigned in the scene.
		Sprite_Fog_UI = UI_Go_Fog.GetComponent<tk2dSprite>();
		Sprite_Fog_Game = Game_Go_Fog.GetComponent<tk2dSprite>();

		uimapTip = UI_Go_MapTip.GetComponent<UIMapTip>();
		uigameTip = UI_GameTip.GetComponent<UIMapTip>();
		gameStartTip = UI_Go_GameStartTip.GetComponent<UIGameStartTip>();

		//播放背景音乐
		MusicManager.Instance.PlayBackground_Cover();
		//显示主菜单
		SetGameStatus(GameState.Menu);
		
		// The top-right pixel maps to the maximum corner and the bottom-left pixel to the minimum,
		// both at depth 3 in front of the camera.
		Vector3 maxPos = GameCamera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,3f));//游戏引擎中2.8f - 3.2f

		Vector3 minPos = GameCamera.ScreenToWorldPoint(new Vector3(0f,0f,3f));//游戏引擎中0f - 0.4f
		
		border_minx = minPos.x;
		
		border_maxx = maxPos.x;
		
		border_miny = minPos.z;
		
		border_maxy = maxPos.z;
		
		//设置小方对象池最大数量
		poolIns.PreLoadObject(ConstFangZheng,Prefab_FangZheng,2);
	}
	
	/// <summary>
	/// Timers tick first, then input. Home takes precedence over Escape, and the per-state fog
	/// switch runs only on frames where neither key went down.
	/// </summary>
	void Update () 
	{
		if(fireWorkTimeInterval > 0)
		{
			fireWorkTimeInterval = fireWorkTimeInterval - Time.deltaTime;
		}
		
		
		
		// Debounce countdown; a value already at zero stays untouched, so IsWaiting is cleared
		// only by the frame that crosses zero.
		if(iswaitingTime>0)
		{
			iswaitingTime = iswaitingTime - Time.deltaTime;
			if(iswaitingTime <= 0)
			{
				IsWaiting = false;
			}
		}
		
		// Home pauses only during active play; Escape is routed through DoBack, which handles
		// popups before states.
		if(Input.GetKeyDown(KeyCode.Home))
		{
			if(CurrentState == GameState.Game)
			{
				PauseGame();
			}
		}
		else if(Input.GetKeyDown(KeyCode.Escape))				//返回按钮
		{
			DoBack();
		}
		else
		{
			switch(CurrentState)
			{
			case GameState.Game_Sucess:
				doUpdate_Gamesucess();
				break;
			// Overlay states fade the UI fog up towards 0.8 alpha, while menu, map and play states
			// fade it out.
			case GameState.BigMapGuanKaInfo:
			case GameState.Game_Fail:
			case GameState.Pause:
				ShowGameFog(Sprite_Fog_UI);
				break;
			case GameState.BigMapWujiangXuanZhe:
			case GameState.GameStartTip:
				ShowGameFog(Sprite_Fog_UI);
				break;
			case GameState.Menu:
			case GameState.BigMap:
			case GameState.Game_WuJiangSetting:
			case GameState.Game:
				HideFog(Sprite_Fog_UI);
				break;
			default:
				break;
			}
		}
		
		// While the start tip is showing, any touch or left mouse release begins play. This runs
		// even on frames where a key was handled and does not consult IsWaiting.
		if(CurrentState == GameState.GameStartTip)
		{
			if(Input.touchCount > 0 || Input.GetMouseButtonUp(0))
			{
				//继续游戏
				CurrentState = GameState.Game;
				InitIsWaiting();
				HideUIGo(UI_Go_GameStartTip);
				Map.Instance.Init();
				
				MusicManager.Instance.PlayYingXiao_Tip();
			}
		}
	}
	
	/// <summary>
	/// Closes the level detail panel on a touch or a held left button. The IsWaiting guard makes
	/// the panel survive the input that opened it, because ShowBigmapGuanKaiInfo starts the
	/// debounce.
	/// </summary>
	void LateUpdate()
	{
		if(IsWaiting)
		{
			return;
		}
		
		if(CurrentState == GameState.BigMapGuanKaInfo)
		{
			if(Input.touchCount > 0 || Input.GetMouseButton(0))
			{
				CurrentState = GameState.BigMap;
				HideUIGo(UI_Go_BigMapGuangKaDetail);
				InitIsWaiting();
			}
		}
	}
	
	/// <summary>
	/// Starts the 0.2 s window during which LateUpdate ignores input; Update ends it.
	/// </summary>
	private void InitIsWaiting()
	{
		iswaitingTime = iswaitingTimeConst;
		IsWaiting = true;
	}
	
	
	/// <summary>
	/// Pauses only on Android and only during play; PauseGame checks the Game state again itself.
	/// </summary>
	void OnApplicationFocus()
	{
		//暂停游戏
		if(Application.platform == RuntimePlatform.Android) {
			if(CurrentState == GameState.Game)
				PauseGame();
		}

	}

	void OnApplicationPause()
	{
		// Safe to reach from any state because PauseGame does nothing unless CurrentState is Game.
		PauseGame();
	}
	
	private void doUpdate_WuJiangSetting()
	{
		
	}
	
	private void doUpdate_Gamesucess()
	{
		// The fog keeps fading in on every success frame, including the setup frame, which first
		// resets its alpha to 0 below.
		ShowGameFog(Sprite_Fog_UI);
		
		//生成标签
		if(TaskIndex==0)
		{
			//背景音乐
			MusicManager.Instance.PlayBackground_GameSucess();
			InitFog(Sprite_Fog_UI);
		
			//获得当前关卡
			Map map = Map.Instance;
			
			//解锁 子关卡
			if(map.UICastle==null)
			{
				map.UICastle = UIMap.Instance.GetCastle(map.ID);
			}
		
			// Castle 105 is gated. When UIMap reports the unlock offer is needed, the offer panel
			// replaces the success panel, matching GameSucess, which skips unlocking next castles
			// in the same case.
			if(map.UICastle.ID == 105 && UIMap.Instance.NeedShowKaiTongGuanKai())
			{
				ShowKaiTongGuanKa();	
			}
			else
			{
				ShowUIGo(UI_Go_GameSucess);		
	
				GameSucessTongJi ucsControl = UI_Go_GameSucess.GetComponent<GameSucessTongJi>();
				ucsControl.Init(map.iQiKaiDeSheng,map.iJiRiChengGong,map.iYiShaoShengDuo,map.iTongJi,null,null,null);
			
				//开启新的子关卡
				ucsControl.InitUnlockItems(map.UICastle.InitNextCastles,map.UnlockWuJiangs);
			}
			// Advancing to 1 means the setup block runs once per success; SetStausToSucess must
			// reset TaskIndex before the next success.
			TaskIndex = 1;
		}
		else if(TaskIndex == 1)//显示烟花
		{
			// SetStausToSucess starts this at a full interval, so the first firework appears one
			// interval after the success screen; a skipped repeat colour still consumes a whole
			// interval.
			FireworkTime = FireworkTime - Time.deltaTime;
			if(FireworkTime <= 0)
			{
				ShowFirework();
				FireworkTime = AppConfig.FireworkTimeInterval;
			}
		}
	}
	
	public void InitGameFog()
	{
		InitFog(Sprite_Fog_Game);
	}
	
	public void ShowGameFog()
	{
		ShowGameFog(Sprite_Fog_Game);
	}
	
	public void HideGameFog()
	{
		HideFog(Sprite_Fog_Game);
	}
	
	/// <summary>
	/// Makes the fog object active and fully transparent, so a following ShowGameFog fades in from
	/// zero rather than from a stale alpha.
	/// </summary>
	private void InitFog(tk2dSprite fog)
	{
		fog.gameObject.active = true;
		
		Color color = fog.color;
		color.a = 0f;
		fog.color = color;
	}
	
	/// <summary>
	/// Alpha rises by 2 per second and is capped at 0.8. From 0 this takes 0.4 s; at 60 fps each
	/// frame adds about 0.033.
	/// </summary>
	private void ShowGameFog(tk2dSprite fog)
	{
		if(fog.color.a < 0.8f)
		{
			Color color = fog.color;
		
			color.a = color.a+Time.deltaTime*2f;
			if(color.a >0.8f)
			{
				color.a = 0.8f;
			}
			fog.color = color;
		}
	}
	
	/// <summary>
	/// Alpha falls by 2 per second. Once it reaches 0.1 or below the object is deactivated, so from
	/// 0.8 it disappears after about 0.35 s, and an inactive fog is left alone.
	/// </summary>
	private void HideFog(tk2dSprite fog)
	{
		if(fog.gameObject.active)
		{
			if(fog.color.a > 0.1f)
			{
				Color color = fog.color;
			
				color.a = color.a-Time.deltaTime*2f;
				if(color.a<=0.1f)
				{
					fog.gameObject.active = false;
				}
				fog.color = color;
			}
		}
	}
	
	//点击返回按钮后执行的方法
	public void DoBack()
	{
		//有提示框的话  关闭提示框
		if(UI_Go_Help.active)
		{
			// Open popups close first, in this order: help, about, end, special offer. Only when
			// none is active does the back key act on CurrentState.
			CloseHelp();
		}
		else if(UI_Go_About.active)
		{
			CloseAbout();	
		}
		else if(UI_Go_End.active)
		{
			CloseEnd();
		}
		else if(UI_GO_TeJia.active)
		{
			CloseTeJia();
		}
		else if(CurrentState == GameState.Game)
		{
			//暂停游戏
			PauseGame();
		}
		else if(CurrentState == GameState.Pause)	//暂停
		{
			//继续游戏
			ContinueGame();
		}
		else if(CurrentState == GameState.BigMap)
		{
			//返回主菜单
			CurrentState = GameState.Menu;
			// Back from the big map goes straight to the main menu, assigning the state directly.
			HideUIGo(UI_Go_BigMap);
			ShowUIGo(UI_GO_MainMenu);
		}
		else if(CurrentState == GameState.BigMapGuanKaInfo)		//大地图上关卡的详细地图
		{
			//返回大地图
			CloseBigmapGuanKaiInfo();
		}
		else
		{
			// Any state not handled above toggles the exit confirmation dialog.
			ShowExitGameForm();
		}
	}
	
	//显示烟花
	private void ShowFirework()
	{
		GameObject go = null;

		// The int overload of Random.Range excludes the maximum, so r is 0, 1 or 2. A draw equal
		// to preIndex spawns nothing this time.
		int r = UnityEngine.Random.Range(0,3);
		if(r == preIndex)
		{
			return;
		}
		
		if(r==0)
		{
			go = Prefab_FireworkBlue;
		}
		else if(r==1)
		{
			go = Prefab_FireworkGreen;
		}
		else 
		{
			go = Prefab_FireworkRed;
		}
		preIndex = r;
		
		GameObject instance = (GameObject)GameObject.Instantiate(go);
		
		Vector3 pos = instance.transform.position;
		// The firework is placed at a fixed depth of 0.38 with x and y picked at random inside
		// fixed world-space ranges.
		pos.z = 0.38f;
		pos.x = UnityEngine.Random.Range(-1000.273f,-999.5762f);
		pos.y = UnityEngine.Random.Range(-0.63f,-0.23f);
		instance.transform.position = pos;
	}
	
	/// <summary>
	/// Only assigns the state; panels and fog are changed by the caller or by Update on later
	/// frames.
	/// </summary>
	public void SetGameStatus(GameState gamestate)
	{
		CurrentState = gamestate;
	}
	
	//打开选关地图
	public void OpenSelectMap()
	{
		// Delegates to ContinueGame, so the effect depends on the current state: resume, start
		// play, or open the selected castle's map.
		ContinueGame();
	}
	
	//关闭帮助界面
	public void CloseHelp()
	{
		// Help, about and end panels are dismissed through their MoveFromBottom animation rather
		// than deactivated directly; OpenUIMap and ContinueGame also call these close methods.
		MoveFromBottom mfb = UI_Go_Help.GetComponent<MoveFromBottom>();
		mfb.Hide();
	}
	
	//关闭关于界面
	public void CloseAbout()
	{
		MoveFromBottom mfb = UI_Go_About.GetComponent<MoveFromBottom>();
		mfb.Hide();
	}
	
	//关闭试玩结束界面
	public void CloseEnd()
	{
		MoveFromBottom mfb = UI_Go_End.GetComponent<MoveFromBottom>();
		mfb.Hide();
	}
	
	public void ShowExitGameForm()
	{
		// Toggles the exit dialog: a second back press while it is active hides it.
		if(UI_Go_QueryExit.active)
		{
			UIExitQuery exitQuery = UI_Go_QueryExit.GetComponent<UIExitQuery>();
			exitQuery.Hide();
		}
		else
		{
			ShowUIGo(UI_Go_QueryExit);
			
			UIExitQuery exitQuery = UI_Go_QueryExit.GetComponent<UIExitQuery>();
			exitQuery.Show();
		}
	}
	
	public void NoExitGame()
	{
		if(UI_Go_QueryExit.active)
		{
			UIExitQuery exitQuery = UI_Go_QueryExit.GetComponent<UIExitQuery>();
			exitQuery.Hide();
		}
	}
	
	/// <summary>
	/// Asks the plugin to quit before quitting the Unity application.
	/// </summary>
	public void DoExit()
	{
		AndroidPlugins.Instance.QuitGame();
		Application.Quit();
	}
	
	public void OpenMap(Map map)
	{
		// Ignored unless on the big map or the success screen.
		if(CurrentState!=GameState.BigMap && CurrentState!=GameState.Game_Sucess)
		{
			return;
		}
		
		//把旧地图销毁
		if(Map.Instance!=null && Map.Instance!= map)
		{
			// The previous map is disposed and deactivated only when it is a different object;
			// reopening the same map keeps its instance.
			Map.Instance.Dispose();
			Map.Instance.gameObject.SetActiveRecursively(false);
		}
		
		//初始化map
		CurrentMap = map;
		
		//打开地图
		map.Open();
		
		playerGestureCtrl.Reset();
		
		//隐藏UI
		HideUIGo(UI_Go_GameSucess);
		HideUIGo(UI_Go_BigMap);
		HideUIGo(UI_Go_BigMapBorder);
		ShowUIGo(UI_GO_PauseUI);
		HideUIGo(UI_GO_GameUI);
		
		// Game_WuJiangSetting is the state in which the next ContinueGame shows the start tip and
		// begins play.
		SetGameStatus(GameState.Game_WuJiangSetting);
	}

	public void OpenUIMap()
	{	
		// Returns early when a big-map state is already active, so repeated calls do not
		// reinitialise the map or dispose anything twice.
		if(CurrentState ==GameState.BigMap || CurrentState==GameState.BigMapStore || CurrentState==GameState.BigMapWujiangXuanZhe)
		{
			return;
		}
		
		// A showing time of -1 is passed to the tip; ContinueGame hides it with HideUITip when
		// play starts.
		ShowUITip("点击城堡\n选择关卡",-1f);
		
		CurrentMap = null;
		//播放音乐
		MusicManager.Instance.PlayBackground_Cover();
		
		//打开大地图
		ShowUIGo(UI_Go_BigMap);
		ShowUIGo(UI_Go_BigMapBorder);
		oaControl.Init();
		
		//把游戏UI隐藏掉 在UpdateControl中判断Game时进行显示
		HideUIGo(UI_GO_GameUI);
		HideUIGo(UI_GO_PauseUI);
		
		HideUIGo(UI_Go_GameSucess);
		HideUIGo(UI_Go_GameFail);
		//隐藏主菜单
		HideUIGo(UI_GO_MainMenu);

		CloseHelp();
		CloseAbout ();
		
		UIMap map = UI_Go_BigMap.GetComponent<UIMap>();
		map.Init();
		
		if(Map.Instance!=null)
		{
			// The flag is captured before Dispose. Dynamically created maps are disposed but not
			// deactivated here, and Map.Instance is cleared either way.
			bool isDynamicCreated = Map.Instance.IsDynamicCreated;
			//销毁当前关卡
			Map.Instance.Dispose();
			
			//隐藏当前关卡
			if(!isDynamicCreated)
			{
				Map.Instance.gameObject.SetActiveRecursively(false);
			}
			Map.Instance = null;
		}
		// Progress is saved whenever the player returns to the big map.
		SaveDatas();
		
		SetGameStatus(GameState.BigMap);
		
		SetDefaultUIMapCastle(UIMapCastle.SelectCastle);
		
		
		AndroidPlugins.Instance.logEventData("LoginBigMap","LoginBigMap");
	}
	public void HideUIMap()
	{
		HideUIGo(UI_Go_BigMap);
	}
	
	public void SetDefaultUIMapCastle(UIMapCastle castle)
	{
	}
	
	public void GameSucess(Map map)
	{
		// A null argument falls back to CurrentMap; with neither, nothing is recorded.
		Map mapIns = map;
		if(mapIns == null)
		{
			mapIns = CurrentMap;
		}
		
		if(mapIns!=null)
		{
			if(mapIns.UICastle == null)
			{
				mapIns.UICastle = UIMap.Instance.GetCastle(mapIns.ID);
			}
			if(mapIns.UICastle!=null)
			{
				mapIns.UICastle.Sucess(mapIns.iStar);
				
				//解锁该地图相邻的地图
				if(!(mapIns.UICastle.ID == 105 && UIMap.Instance.NeedShowKaiTongGuanKai()))
				{
					if(mapIns.UICastle.InitNextCastles!=null && mapIns.UICastle.InitNextCastles.Count>0)
					{
						// Every next castle is unlocked, and SelectCastle ends as the last one:
						// with next castles [A, B], B becomes selected.
						for(int i=0;i<mapIns.UICastle.InitNextCastles.Count;i++)
						{
							mapIns.UICastle.InitNextCastles[i].Unlock();
							//在大地图上选中的关卡
							UIMapCastle.SelectCastle = mapIns.UICastle.InitNextCastles[i];
						}
					}
				}
			}
			// The level's iTongJi value is added as coins and saved. Map ID 30 leads to the
			// ending; otherwise the success sequence starts. Analytics labels are zero-padded, so
			// ID 7 logs "Sucess_07".
			AddCoinCount(mapIns.iTongJi);
			cmmnDataMgr.SaveAll();
			if(mapIns.ID==30)
			{
				ShowEnd();
			}
			else
			{
				SetStausToSucess();
			}
			AndroidPlugins.Instance.logEventData("GuangKa", "Sucess_"+mapIns.ID.ToString("00"));
		}
	}
	
	/// <summary>
	/// Resetting TaskIndex and FireworkTime makes doUpdate_Gamesucess rerun its setup on the next
	/// frame.
	/// </summary>
	public void SetStausToSucess()
	{
		SetGameStatus(GameState.Game_Sucess);
			
		TaskIndex = 0;
		
		WaitingTime = 3f;
		
		FireworkTime = AppConfig.FireworkTimeInterval;
	}
	
	public void GameFail(Map map)
	{
		//播放背景音乐
		MusicManager.Instance.PlayBackground_GameFail();
		
		InitFog(Sprite_Fog_UI);
		ShowUIGo(UI_Go_GameFail);
		
		GameFail gamefail = UI_Go_GameFail.GetComponent<GameFail>();
		gamefail.Init(0.3f);
		
		SetGameStatus(GameState.Game_Fail);
		
		AndroidPlugins.Instance.logEventData("GuangKa", "Fail_"+map.ID.ToString("00"));
	}
	
	//Game Fail -> Game
	//重新开始游戏
	public void RestartGame()
	{
		//打开游戏UI
		SetGameStatus(GameState.Game);
		// The map restarts before playing; the game UI counters are reset and the obstacle grid is
		// rasterized again, as on ContinueGame's start path.
		Map.Instance.Restart();
		Map.Instance.Play();
		HideUIGo(UI_GO_PauseUI);
		ShowUIGo(UI_GO_GameUI);
		
		//初始化暂停UI的总人数
		UIGame uigame = UI_GO_GameUI.GetComponent<UIGame>();
		uigame.Reset();
		
		HideUIGo(UI_Go_GameFail);
		HideUIGo(UI_Go_GameSucess);
		HideUIGo(UI_Go_Shop);
		
		
		GridComponent.Rasterize();
	}
	
	//游戏 -> 暂停
	public void PauseGame()
	{
		// Does nothing outside active play, so the OS pause, Home and back paths can all call it
		// freely.
		if(CurrentState == GameState.Game)
		{
			//暂停背景音乐
			MusicManager.Instance.PauseBackgroudMusic();
			
			//隐藏游戏UI
			HideUIGo(UI_GO_GameUI);
			ShowUIGo(UI_GO_PauseUI);
		
			InitFog(Sprite_Fog_UI);
		
			SetGameStatus(GameState.Pause);
		}
	}
	
	//打开商店
	public void OpenStore()
	{
		// The store opens only when not already showing. The state changes only from BigMap or
		// Game_Sucess, and CloseStore reverses exactly those two mappings.
		if(UI_Go_Shop==null)
		{
			return;
		}
		if(!UI_Go_Shop.active)
		{
			ShowUIGo(UI_Go_Shop);
			
			UIShop uishop = UI_Go_Shop.GetComponent<UIShop>();
			uishop.Reset();
			
			if(CurrentState == GameState.BigMap)
			{
				SetGameStatus(GameState.BigMapStore);
			}
			else if(CurrentState == GameState.Game_Sucess)
			{
				SetGameStatus(GameState.Game_SucessStore);
			}
			
			
		}
	}
	
	public void CloseStore()
	{
		HideUIGo(UI_Go_Shop);
		
		if(CurrentState == GameState.BigMapStore)
		{
			SetGameStatus(GameState.BigMap);
		}
		else if(CurrentState == GameState.Game_SucessStore)
		{
			SetGameStatus(GameState.Game_Sucess);
		}
	}

	//打开武将选择
	public void OpenWuJiangXuanZhe()
	{
		//如果在商店界面
		if(CurrentState == GameState.BigMapStore)
		{
			// Closing the store first returns the state to BigMap before the selection panel sets
			// its own state.
			CloseStore();
		}
		
		ShowUIGo(UI_Go_WuJiangXuanZhe);
		UIBigMapWuJiangSelectForms form = UI_Go_WuJiangXuanZhe.GetComponent<UIBigMapWuJiangSelectForms>();
		form.Reset();
		
		SetGameStatus(GameState.BigMapWujiangXuanZhe);
		
		InitFog(Sprite_Fog_UI);
	}

	public void OAControl_OpenGameMap()
	{
		Debug.Log("OAControl_OpenGameMap");
		
		// The castle's preset map is preferred, with MapManager supplying one by ID when absent.
		// The previous map is cleaned, not disposed, and deactivated.
		Map map = UIMapCastle.SelectCastle.InitMap;
		if(map == null)
		{
			map = MapManager.GetInstance().GetMap(UIMapCastle.SelectCastle.ID);
		}
		
		map.UICastle = UIMapCastle.SelectCastle;
			
		if(Map.Instance!=null && Map.Instance!= map)
		{
			Debug.Log("Map.Instance: "+Map.Instance.ID);
			Map.Instance.Clean();
			Map.Instance.gameObject.SetActiveRecursively(false);
		}
		
		map.Open();
		
		map.InitWuJiangSetting();
		
		playerGestureCtrl.Reset();
		
		HideUIGo(UI_Go_GameSucess);
		HideUIGo(UI_Go_BigMap);
		HideUIGo(UI_GO_GameUI);
		
		SetGameStatus(GameState.Game_WuJiangSetting);
		
		Debug.Log("OAControl_OpenGameMap End");
	}
	
	
	public void OAControl_CloseGameMap()
	{
		//销毁当前地图
		if(Map.Instance!=null)
		{
			//销毁模型对象
			Map.Instance.Dispose();
			// Disposes and clears the current map before showing the big map, unlike OpenUIMap,
			// which skips deactivation for dynamic maps.
			Map.Instance.gameObject.SetActiveRecursively(false);
			Map.Instance = null;
		}
		
		ShowUIGo(UI_Go_BigMap);
		ShowUIGo(UI_Go_BigMapBorder);
		
		//把游戏UI隐藏掉 在UpdateControl中判断Game时进行显示
		HideUIGo(UI_GO_GameUI);
		HideUIGo(UI_GO_PauseUI);
		
		HideUIGo(UI_Go_GameSucess);
		HideUIGo(UI_Go_GameFail);
		
		UIMap map = UI_Go_BigMap.GetComponent<UIMap>();
		map.Init();
		
		SetGameStatus(GameState.BigMap);
	}
	
	public bool IsWuJiangXuanZheShowed()
	{
		return UI_Go_WuJiangXuanZhe.active;
	}
	
	/// <summary>
	/// With no Map instance, the detail panel is filled from MapManager's Opt_Map data for the
	/// castle's ID. The debounce keeps the opening tap from closing it in LateUpdate.
	/// </summary>
	public void ShowBigmapGuanKaiInfo(UIMapCastle castle,Map map)
	{
		CurrentMap = map;
		
		ShowUIGo(UI_Go_BigMapGuangKaDetail);
		
		UIBigMapGuanKaInfo guankaiinfo = UI_Go_BigMapGuangKaDetail.GetComponent<UIBigMapGuanKaInfo>();
		
		if(map==null)
		{
			Opt_Map opmap = MapManager.GetInstance().GetOpt_Map(castle.ID);
			guankaiinfo.Init(opmap);
		}
		else
		{
			guankaiinfo.Init(map);
		}
		
		CurrentState = GameState.BigMapGuanKaInfo;
		
		InitFog(Sprite_Fog_UI);
		
		InitIsWaiting();
	}
	
	public void ShowJiFeiInfo(UIShopBuyGold item)
	{
		ShowUIGo(UI_GO_ShopJiFei);
		
		UIShopJiFei jf = UI_GO_ShopJiFei.GetComponent<UIShopJiFei>();
		
		
		JiFeiGoldType type = JiFeiGoldType.Big;
		
		// The panel size follows the price: 2 gives Small, 4 gives Middle, and any other value,
		// such as 6, gives Big.
		if(item.Init_RMB == 2)
		{
			type = JiFeiGoldType.Small;
		}
		else if(item.Init_RMB == 4)
		{
			type = JiFeiGoldType.Middle;
		}
		else
		{
			type = JiFeiGoldType.Big;
		}
		
		jf.Init(type,item.Init_RMB,item.Init_GoldCount);
		
		AndroidPlugins.Instance.logEventData("PBuyGold","PBuyGold");
		
	}
	
	public void ShowJiFeiInfo2(JiFeiGoldType type,int rmb,int goldCount)
	{
		ShowUIGo(UI_GO_ShopJiFei);
		
		UIShopJiFei jf = UI_GO_ShopJiFei.GetComponent<UIShopJiFei>();
		jf.Init(type,rmb,goldCount);
		
		AndroidPlugins.Instance.logEventData("PBuyGold", "PBuyGold");
	}
	
	public void ShowKaiTongGuanKa()
	{
		// The offer panel appears only while IsKaiTong is false.
		if(!cmmnDataMgr.ComData.IsKaiTong)
		{
			ShowUIGo(UI_GO_KaiTongGuangKa);
			AndroidPlugins.Instance.logEventData("PKaiTongGuangKa","PKaiTongGuangKa");
		}
	}
	
	public void KaiTongGuanKa()
	{
		if(!cmmnDataMgr.ComData.IsKaiTong)
		{
			// Only requests payment; IsKaiTong is set and the reward granted in ActiveGameSucess.
			AndroidPlugins.Instance.MoneyPay(4, "KaTongGuanKa","2");
			
			AndroidPlugins.Instance.logEventData("ClickBtn_KaiTongGuanKai","ClickBtn_KaiTongGuanKai");
		}
	}
	
	//激活游戏成功
	public void ActiveGameSucess()
	{
		// Sets the flag, grants 8888 coins, unlocks the gated castle and saves. OpenUIMap runs,
		// then CloseKaiTongGuanKa calls OpenUIMap again, which returns at once because the state
		// is already BigMap.
		cmmnDataMgr.ComData.IsKaiTong = true;

		AddCoinCount(8888);
		UICastle_KaiTongGuanKa.Unlock();
		UICastle_KaiTongGuanKa.Init();
		cmmnDataMgr.SaveAll();
		
		OpenUIMap();
		
		CloseKaiTongGuanKa();
		
		//设置金币总量
		UIGame.Instance.ResetGoldCount();
		
		AndroidPlugins.Instance.logEventData("KaiTongGuangKaSucess","KaiTongGuangKaSucess");
	}
	//取消
	public void ActiveGameFail()
	{
		// Both fog sprites are deactivated outright instead of faded before returning to the big
		// map.
		Sprite_Fog_UI.gameObject.active = false;
		Sprite_Fog_Game.gameObject.active = false;
		OpenUIMap();
	}
	
	public void CloseKaiTongGuanKa()
	{
		HideUIGo(UI_GO_KaiTongGuangKa);
		OpenUIMap();
	}

	public void CloseBigmapGuanKaiInfo()
	{
		HideUIGo(UI_Go_BigMapGuangKaDetail);
		CurrentState = GameState.BigMap;
	}
	
	//为了初始化点击屏幕
	public void HideBigmapGuankaiInfo()
	{
		HideUIGo(UI_Go_BigMapGuangKaDetail);
	}
	
	public void HideGuideInfo()
	{
		HideUIGo(UI_Go_GuideInfo);
	}
	
	public void HideJiFeiInfo()
	{
		HideUIGo(UI_GO_ShopJiFei);
		// Closing the purchase panel while paused also resumes the game.
		if(CurrentState == GameState.Pause)
		{
			ContinueGame();//	继续游戏
		}
	}
	
	public void ShowGuideInfo(string title,string text)
	{
		ShowUIGo(UI_Go_GuideInfo);
		
		Guide_TipInfo tipInfo = UI_Go_GuideInfo.GetComponent<Guide_TipInfo>();
		tipInfo.Init(title,text);
		
		ZoomAnimFromZero zaf = UI_Go_GuideInfo.GetComponent<ZoomAnimFromZero>();
		zaf.Init(0.3f);
		zaf.Play();
	}
	
	public void ShowYuanBinTip()
	{
		ShowUIGo(UI_Go_YuanBinTip);
		
		UIYuanBinTip ybt = UI_Go_YuanBinTip.GetComponent<UIYuanBinTip>();
		ybt.Init();
	}
	
	public void CloseWuJiangXuanZhe()
	{
		HideUIGo(UI_Go_WuJiangXuanZhe);		
		
		SetGameStatus(GameState.BigMap);
	}
	
	/**
	 * 继续游戏
	 * 或从大地图进入游戏
	 **/
	public void ContinueGame()
	{
		// This method steps through the states. Pause returns to Game, and Game_WuJiangSetting
		// moves to GameStartTip, from which Update's tap handler enters Game. BigMap opens the
		// selected castle's map, sets Game_WuJiangSetting and recurses once into that branch.
		// Other states only log.
		Debug.Log("ContinueGame()");
		
		if(CurrentState == GameState.Pause)//暂停界面
		{
			//隐藏暂停
			HideUIGo(UI_GO_PauseUI);
			
			//显示游戏界面
			ShowUIGo(UI_GO_GameUI);
			
			//继续游戏
			Debug.Log("1111111()");
			
			//打开游戏界面
			SetGameStatus(GameState.Game);
			
			//播放背景音乐
			MusicManager.Instance.PlayBackground_Game();
		}
		else if(CurrentState == GameState.Game_WuJiangSetting)//选择武将
		{
			SetGameStatus(GameState.GameStartTip);
			
			Debug.Log("22222222()");
			
			//显示开始游戏的界面
			ShowUIGo(UI_Go_GameStartTip);
			
			// The tip index falls in [0, Length), so the tips array must not be empty.
			int tempindex = UnityEngine.Random.Range(0,AppConfig.GameStartTips.Length);
			
			gameStartTip.Init(AppConfig.GameStartTips[tempindex]);
			
			//打开选取的当前的主界面
			Map.Instance.Play();
			
			//游戏总界面 隐掉暂停界面 显示主界面
			HideUIGo(UI_GO_PauseUI);
			ShowUIGo(UI_GO_GameUI);
			
			//初始化暂停UI的总人数
			UIGame uigame = UI_GO_GameUI.GetComponent<UIGame>();
			uigame.Reset();
		
			//播放背景音乐
			MusicManager.Instance.PlayBackground_Game();
			
			GridComponent.Rasterize();
			
			//增加新手动画。
			if(Map.Instance == GuideMap1)
			{
				Guide_SmallMap1 gsm = Map.Instance.gameObject.GetComponent<Guide_SmallMap1>();
				gsm.Init();
			}else if(Map.Instance == GuideMap2)
			{
				Guide_SmallMap2 gsm = Map.Instance.gameObject.GetComponent<Guide_SmallMap2>();
				gsm.Init();
			}
			
			playerGestureCtrl.Reset();
			
			InitIsWaiting();
			
			HideUITip();
			
			CloseHelp();
			CloseAbout();
			
			AndroidPlugins.Instance.logEventData("GuangKa", "PlayGuangKai_"+Map.Instance.ID.ToString("00"));
		}
		else if(CurrentState == GameState.BigMap)//大地图界面打开游戏
		{
			Debug.Log("333333333333()");
			//隐藏界面
			HideUIGo(UI_Go_BigMap);
			HideUIGo(UI_Go_BigMapBorder);
			HideUIGo(UI_Go_BigMapGuangKaDetail);
			
			//获得当前的进入地图
			Map map = UIMapCastle.SelectCastle.InitMap;
			if(map == null)
			{
				map = MapManager.GetInstance().GetMap(UIMapCastle.SelectCastle.ID);
			}
			
			map.UICastle = UIMapCastle.SelectCastle;
			
			if(Map.Instance!=null && Map.Instance!= map)
			{
				Map.Instance.Clean();
				Map.Instance.gameObject.SetActiveRecursively(false);
			}
			//打开选取的当前的地图
			map.Open();
			
			map.InitWuJiangSetting();
			
			//修改地图选取游戏状态
			CurrentState = GameState.Game_WuJiangSetting;
			
			// The recursive call takes the Game_WuJiangSetting branch above, because the state was
			// just set.
			ContinueGame();
		}
		
		Debug.Log("ContinueGame() End");
	}
	
	//跳转到下一关卡  成功后可用
	public void GoNextGuanKa()
	{
		//获得当前地图的关卡
		UIMapCastle castle = UIMap.Instance.GetCastle(Map.Instance.ID);
		
		// Opens the first next castle, so the current castle needs at least one entry in
		// InitNextCastles.
		OpenMapDirectByID(castle.InitNextCastles[0].ID);
	}
	
	//通过地图ID进入游戏界面
	public void OpenMapDirectByID(int mapId)
	{
		//销毁当前地图
		if(Map.Instance!=null)
		{
			//销毁模型对象
			bool isDynamicCreated = Map.Instance.IsDynamicCreated;
			// Works from any state: the current map is disposed, deactivated unless dynamically
			// created, released and followed by a forced garbage collection before the new map is
			// fetched and started through ContinueGame.
			Map.Instance.Dispose();
			if(!isDynamicCreated)
			{
				Map.Instance.gameObject.SetActiveRecursively(false);
			}
			Map.Instance = null;
			System.GC.Collect();
		}
		
		HideUIGo(UI_Go_BigMap);
		HideUIGo(UI_Go_BigMapBorder);
		HideUIGo(UI_Go_BigMapGuangKaDetail);
		HideUIGo(UI_Go_GameSucess);
		
		//获得当前的进入地图
		Debug.Log("Map map = MapManager.GetInstance().GetMap(mapId);");
		Map map = MapManager.GetInstance().GetMap(mapId);
		
		//打开选取的当前的地图
		map.Open();
		
		map.InitWuJiangSetting();
		
		//修改地图选取游戏状态
		CurrentState = GameState.Game_WuJiangSetting;
		
		ContinueGame();
		Debug.Log("Map map = MapManager.GetInstance().GetMap(mapId); End");
	}
	
	//购买武将
	public void RecruitWuJiang()
	{
		//得到武将
		UIShopWuJiang umWuJiang = UIShop.Instance.CurrentUIShopWuJiang;
		// Locked or already bought generals are ignored. With enough gold the price is deducted,
		// so 500 gold and a price of 300 leave 200; otherwise the gold purchase panel opens for
		// the current selection.
		if(umWuJiang!=null)
		{
			WuJiang wj = umWuJiang.wuJiang;
			
			//判断窗口是否解锁
			if(wj!=null)
			{
				if(wj.Init_IsLock)
				{
					return;
				}
				
				if(wj.Init_IsBuyed)
				{
					return;
				}
				
				//判断金额
				int goldCount = GetCurrentCoinCount();
				if(goldCount >= wj.Init_Price)
				{
					AddCoinCount(-wj.Init_Price);
					//设置总金币数
					UIShop.Instance.ResetTotalGold();
					
					//解锁
					WuJiangManager.Instance.BuyWujiang(wj);
					wj.Init_IsBuyed = true;
					
					umWuJiang.Reset();
					
					//添加武将到武将选择界面里面
					WuJiang nwj = WuJiangManager.Instance.GetWuJiangByID(wj.ID);
					UIBigMapMenu.Instance.AddNewWuJiangToWuJiangList(nwj);
				}
				else
				{
					ShowJiFeiInfo(UIShopBuyGold.CurrentSelectGold);
				}
			}
		}
		
	}
	
	//查看后一个武将界面
	public void OAControl_GoNext()
	{
		oaControl.GO_Next();
	}
	
	//查看前一个武将界面
	public void OAControl_GoPrevious()
	{
		oaControl.GO_Previous();
	}
	
	//开始游戏
	public void OAControl_StartGame()
	{
		oaControl.GO_StartGame();
	}
	
	//解锁武将
	public void UnlockWuJiang(WuJiang wj)
	{
	}

	//购买金币
	public void BuyGold(int money, bool tejia = false)
	{
		// Special-offer prices 2 and 3 map to product ids "6" and "7", and any other to "5".
		// Normal prices 4 and 6 map to "3" and "4", and any other to "1". Hiding the purchase
		// panel afterwards also resumes a paused game.
		if (tejia) {
			string productid = "5";
			if( money == 2 )
			{
				productid = "6";
			}
			else if( money == 3 )
			{
				productid = "7";
			}
			AndroidPlugins.Instance.MoneyPay(money, "BUYGOLD",productid);
			
			HideJiFeiInfo();
			AndroidPlugins.Instance.logEventData("ClickBtn_BuyGold_TeJia", "ClickBtn_BuyGold_TeJia");
		} else {
			string productid = "1";
			if( money == 4 )
			{
				productid = "3";
			}
			else if( money == 6 )
			{
				productid = "4";
			}
			AndroidPlugins.Instance.MoneyPay(money, "BUYGOLD",productid);
			
			HideJiFeiInfo();
			AndroidPlugins.Instance.logEventData("ClickBtn_BuyGold", "ClickBtn_BuyGold");
		}
	}
	
	public void BuyGoldSuccess(int money, bool tejia = false)
	{
		// Coins granted per price: the special offer gives 8000, 20000 or 40000 for 1, 2 or 3; the
		// normal path gives the same for 2, 4 or 6. Any other value gives 8000. The total is
		// written and saved directly rather than through AddCoinCount.
		int count = 8000;
		if( tejia )
		{
			if( money == 1 )
			{
				count = 8000;
			}
			else if( money == 2 )
			{
				count = 20000;
			}
			else if( money == 3 )
			{
				count = 40000;
			}
			
			UITeJia.Instance.Buyed(money);
		}
		else
		{
			if( money == 2 )
			{
				count = 8000;
			}
			else if( money == 4 )
			{
				count = 20000;
			}
			else if( money == 6 )
			{
				count = 40000;
			}
		}
		
		CommonDataMgr.GetInstance().ComData.CoinCount = CommonDataMgr.GetInstance().ComData.CoinCount+count;
		CommonDataMgr.GetInstance().SaveAll();
			
		UIGame.Instance.ResetGoldCount();
		
		AndroidPlugins.Instance.logEventData("BuyGoldSucess", "BuyGoldSucess"+money.ToString());
	}
	
	//显示UItip
	public void ShowUITip(string content,float showingtime)
	{
		// The component is fetched again if not yet cached, so this works even before Start;
		// HideUITip relies on Start having cached it.
		if(uimapTip == null)
		{
			uimapTip = UI_Go_MapTip.GetComponent<UIMapTip>();
		}
		uimapTip.Show(content,showingtime);
	}
	
	public void HideUITip()
	{
		uimapTip.Hide();
	}
	
	public void ShowGameTip(string content,float showingtime)
	{
		if(uigameTip == null)
		{
			uigameTip = UI_GameTip.GetComponent<UIMapTip>();
		}
		uigameTip.Show(content,showingtime);
	}
	
	public void ShowHelp()
	{
		MoveFromBottom mfb = UI_Go_Help.GetComponent<MoveFromBottom>();
		mfb.Show();
		AndroidPlugins.Instance.logEventData("PopHelp","PopHelp");
	}
	
	//打开礼包提示框
	public void ShowTeJia()
	{
		// Toggles the special-offer panel like the exit dialog, initialising the offer content
		// each time it opens.
		if(UI_GO_TeJia.active)
		{
			UIExitQuery exitQuery = UI_GO_TeJia.GetComponent<UIExitQuery>();
			exitQuery.Hide();
		}
		else
		{
			ShowUIGo(UI_GO_TeJia);
			
			UITeJia teJia = UI_GO_TeJia.GetComponent<UITeJia>();
			teJia.Init();
		
			UIExitQuery exitQuery = UI_GO_TeJia.GetComponent<UIExitQuery>();
			exitQuery.Show();
		}
	}
	
	public void CloseTeJia()
	{
		if(UI_GO_TeJia.active)
		{
			UIExitQuery exitQuery = UI_GO_TeJia.GetComponent<UIExitQuery>();
			exitQuery.Hide();
		}
	}
	
	public void ShowAbout()
	{
		MoveFromBottom mfb = UI_Go_About.GetComponent<MoveFromBottom>();
		mfb.Show();
		AndroidPlugins.Instance.logEventData("PopAbout","PopAbout");
	}


	public void ShowEnd()
	{
		// Game_WholeSucess has no case in Update's switch, so the fog is neither faded in nor out
		// while the ending plays.
		SetGameStatus(GameState.Game_WholeSucess);
		UI_GO_JuBen_End.SetActiveRecursively(true);
		EndManager endManager = UI_GO_JuBen_End.GetComponent<EndManager>();
		endManager.Play(1f);
		AndroidPlugins.Instance.logEventData("PopAbout","PopEnd");
	}
	
	//隐藏游戏提示
	public void HideGameUITip()
	{
		uigameTip.Hide();
	}

	/***************************************************/
	public GameObject GetGO_XiaoBing()
	{
		// Each getter asks the pool for an instance under a fixed string key. GetGO_FangZheng
		// shares ConstFangZheng with the preload in Start, so the preloaded objects are the ones
		// it hands out.
		return poolIns.GetGameObject("XIAOBING",Prefab_XiaoBing);
	}

	public GameObject GetGO_FangZheng()
	{
		return poolIns.GetGameObject(ConstFangZheng,Prefab_FangZheng);
	}
	
	public GameObject GetGO_Arrow()
	{
		return poolIns.GetGameObject("ARROW",Prefab_Arrow);
	}
	
	public GameObject GetGO_Effect()
	{
		return poolIns.GetGameObject(ConstEffect,Prefab_Effect);
	}
	
	public GameObject GetGO_LogicalEffect()
	{
		return poolIns.GetGameObject("LOGICALEFFECT",Prefab_LogicalEffect);
	}
	
	public GameObject GetGO_LogicalEffect_BeiKe()
	{
		return poolIns.GetGameObject("BEIKEEFFECT",Prefab_BeiKeEffect);
	}
	
	public GameObject GetGO_Fire()
	{
		return poolIns.GetGameObject("EFFECTFIRE",Prefab_Fire);
	}
	
	public GameObject GetGO_Ice()
	{
		return poolIns.GetGameObject("EFFECTICE",Prefab_Ice);
	}
	
	public GameObject GetGO_CastleRing_Big()
	{
		return poolIns.GetGameObject("EFFECTCASTLERINGBIG",Prefab_CastleBigRing);
	}
	public GameObject GetGO_CastleRing_Middle()
	{
		return poolIns.GetGameObject("EFFECTCASTLERINGMiddle",Prefab_CastleMiddleRing);
	}
	public GameObject GetGO_CastleRing_Small()
	{
		return poolIns.GetGameObject("EFFECTCASTLERINGSMALL",Prefab_CastleSmallRing);
	}
	
	public GameObject GetGO_ShopWuJiangItem()
	{
		return poolIns.GetGameObject("SHOPWUJIANGITEM",Prefab_ShopWuJiangItem);
	}
	
	public GameObject GetGO_ShopWuJiangRow()
	{
		return poolIns.GetGameObject("SHOPWUJIANGROW",Prefab_ShopWuJiangRow);
	}
	
	public GameObject GetGO_BigMapWuJiangItem()
	{
		return poolIns.GetGameObject("BIGMAPWUJIANGITEM",Prefab_BigMapWuJiangItem);
	}
	
	public GameObject GetGO_BigMapWuJiangChuZheng()
	{
		return poolIns.GetGameObject("BIGMAPWUJIANGCHUZHENG",Prefab_BigMapWuJiangChuZheng);
	}
	
	public GameObject GetGO_BigMapWuJiangRow()
	{
		return poolIns.GetGameObject("BIGMAPWUJIANGROW",Prefab_BigMapWuJiangRow);
	}
	
	public GameObject GetGO_ShopDetailItemWenZhi()
	{
		return poolIns.GetGameObject("SHOPDETAILITEMWENZHI",UI_Go_ShopDetailItemWenZhi);
	}
	
	public GameObject GetGO_WuJiangSkillAnim()
	{
		// The rotation is set on every fetch, so reused instances get the same orientation
		// whatever was applied to them before.
		GameObject go = poolIns.GetGameObject("WUJIANGSKILLANIM",Prefab_WuJiangSkillAnim);
		go.transform.localEulerAngles = new Vector3(90,0,0);
		return go;
	}
	
	
	//manager
	public GameObject GetGO_AIConfig()
	{
		return poolIns.GetGameObject("AICONFIG",Prefab_AIConfig);
	}
	
	public GameObject GetGO_Castle()
	{
		return poolIns.GetGameObject("SMALLMAPCASTLE",Prefab_Castle);
	}

	public GameObject GetGO_AIYuanBing()
	{
		return poolIns.GetGameObject("AIYUANBING",Prefab_AIYuanBing);
	}
	
	public GameObject GetGO_Map()
	{
		return poolIns.GetGameObject("GOMAP",Preafb_Map);
	}
	
	public GameObject GetGO_TerrainEffect_ShaMo()
	{
		return poolIns.GetGameObject("TERRAINEFFECTSHAMO",Prefab_TerrainEffect_ShaMo);
	}
	
	public GameObject GetGO_TerrainEffect_CaoDi()
	{
		return poolIns.GetGameObject("TERRAINEFFECTCAODI",Prefab_TerrainEffect_CaoDi);
	}
	
	public GameObject GetGO_TerrainEffect_XueDi()
	{
		return poolIns.GetGameObject("TERRAINEFFECTXueDI",Prefab_TerrainEffect_XueDi);
	}
	
	public GameObject GetGO_Occupation()
	{
		return poolIns.GetGameObject("OCCUPATION",Prefab_Occupation);
	}
	
	public GameObject GetGO_Coin()
	{
		return poolIns.GetGameObject("GOCOIN",Prefab_Coin);
	}
	/***********************************************/
	
	//隐藏某个对象
	private void HideUIGo(GameObject go)
	{
		// Tolerates null; ShowUIGo does not, so any panel passed to it must be assigned.
		if(go!=null)
		{
			go.SetActiveRecursively(false);
		}
	}
	
	private void ShowUIGo(GameObject go)
	{
		go.SetActiveRecursively(true);
	}
	
	public int GetCurrentCoinCount()
	{
		return cmmnDataMgr.ComData.CoinCount;
	}
	
	public void AddCoinCount(int count)
	{
		// Negative counts spend coins. Nothing is saved here; callers such as GameSucess and
		// ActiveGameSucess call SaveAll themselves.
		cmmnDataMgr.ComData.CoinCount= cmmnDataMgr.ComData.CoinCount+count;
		UIGame.Instance.ResetGoldCount();
	}
	
	public void SaveDatas()
	{
		cmmnDataMgr.SaveAll();
	}
	
	//添加兵力道具
	public void DaoJu_AddBingLi()
	{
		// Works only during play. Each castle owned by the player gains AppConfig.DaoJu_BingLiAdd
		// troops and a skill animation.
		if(CurrentState != GameState.Game)
		{
			return;
		}
		
		MusicManager.Instance.PlayDaoJu_JiaBing();
		
		Map map = Map.Instance;
		int mcount = map.Castles.Count;
		for(int i=0;i<mcount;i++)
		{
			Castle castle = map.Castles[i];
			if(castle.Config == CurrentPlayerShiLi)
			{
				castle.CurrentBingLiCount = castle.CurrentBingLiCount + AppConfig.DaoJu_BingLiAdd;
				
				GameObject go = Instance.GetGO_WuJiangSkillAnim();
				string animName = AppConfig.GetWuJiangSkillAnimName(WuJiangSkillType.Castle_ZhangBingShuDu);
				Vector3 vec = AppConfig.GetWuJiangSkillLocalPos(WuJiangSkillType.Castle_ZhangBingShuDu);
				// The animation is placed 0.01 below the configured offset.
				vec.y = vec.y-0.01f;
				
				go.transform.parent = castle.gameObject.transform;
				go.transform.localPosition = vec;
				Anim anim = go.GetComponent<Anim>();
				anim.Play(animName,false,false);	
					
				// Parenting places the animation relative to the castle; detaching afterwards
				// keeps that world position but stops it following the castle.
				go.transform.parent = null;
			}
		}
		
		AndroidPlugins.Instance.logEventData("DaoJu","BingLi");
	}
	public void DaoJu_BingDong()
	{
		if(CurrentState != GameState.Game)
		{
			return;
		}
		
		MusicManager.Instance.PlayDaoJu_BingDong();
		Map map = Map.Instance;
		int mcount = map.Castles.Count;
		for(int i=0;i<mcount;i++)
		{
			Castle castle = map.Castles[i];
			
			// Freezes every castle that is neither the player's nor neutral, for
			// AppConfig.DaoJu_BingDongTime.
			if(castle.Config!=CurrentPlayerShiLi && castle.Config != CurrentNoneShiLi)
			{
				castle.AttachedEffectToCastle(AttachedEffect.Ice,AppConfig.DaoJu_BingDongTime,0);
			}
		}
				
		AndroidPlugins.Instance.logEventData("DaoJu","BingDong");
	}
	
	public ShiLiConfig GetConfig(ShiLiType shilitype)
	{
		// Linear search returning the first match. An unmatched type falls back to element 0,
		// which throws if the array is empty.
		for (int i=0; i<ShiLiConfigs.Length; i++) {
			if(ShiLiConfigs[i].ShiLiType == shilitype)
			{
				return ShiLiConfigs[i];
			}
		}
		return ShiLiConfigs[0];
	}
	
	public UIGesture GetGameGesture()
	{
		return UI_Gesture_Game;
	}
	
	public UIGesture GetUIGesture()
	{
		return UI_Gesture;
	}
	
	public GameObject GetGameUI_ItemBingLi()
	{
		return UI_GO_GameUI_ItemBingLi;
	}
	
	public GameObject GetGameUI_ItemBingDong()
	{
		return UI_GO_GameUI_ItemBingDong;
	}
}
