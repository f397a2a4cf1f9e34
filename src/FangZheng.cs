/*
 * Moves a marching group of soldiers toward a target castle and settles what happens on arrival or
 * contact. Init takes pooled soldier and skill-animation objects, wires the path, navigation and
 * steering components, and registers the group in one of two static lists shared by all groups;
 * Dispose undoes these steps. Update drives a small state machine: Normal keeps requesting a path
 * and turning the soldiers, Fighting counts down a timer set by trigger contact, and Pause waits
 * for the game to resume. Terrain effects change soldier count, attack and speed, and InitSpeed
 * recomputes steering speed from soldier type, general skill and terrain.
 */
using UnityEngine;
using System.Collections.Generic;

public class FangZheng : MonoBehaviour 
{
	/// <summary>
	/// Real soldier count; the number of soldier sprites shown is derived from it and capped by
	/// GetDemoXiaoBingCount.
	/// </summary>
	public int XiaoBingCount;
	public ShiLiConfig Config;
	/// <summary>
	/// Seconds passed to the navigation agent as the replan interval for each path request made in
	/// Update.
	/// </summary>
	public float m_replanInterval = 0.5f;

	public tk2dAnimatedSprite[] Animations;
	public Castle Castle_Aim;
	public bool Valid;
	public ChubingDigital chubingDigital;
	public List<XiaoBing> XiaoBings = new List<XiaoBing>();
	public BinType binType;

	private PathAgentComponent PathAgent;
	private NavigationAgentComponent NavAgent;
	private SteeringAgentComponent SteeringAgent;
	/// <summary>
	/// True when no path request is outstanding; Update issues a new request only then and clears
	/// it, and both navigation callbacks set it again.
	/// </summary>
	private bool m_bNavRequestCompleted;

	public FangZhengState CurrentState;
	public FangZhengState PreviousState;
	public float Attack;
	public  WuJiang wuJiang;
	private float FightingTime;
	/// <summary>
	/// When true, the next Normal Update recomputes max speed through InitSpeed; it is set after
	/// fights and pauses, which leave a fixed 0.2 speed.
	/// </summary>
	private bool ReinitSpeed=true;
	/// <summary>
	/// Current terrain effect, or null; InitSpeed adds its speed bonus only when set.
	/// </summary>
	private TerrainEffect terrainEffect;

	private GameObject WuJiangSkillAnim_Middle;
	private GameObject WuJiangSkillAnim_LeftRight;
	tk2dSpriteAnimation wujiangSkillAnim_leftright;

	/// <summary>
	/// Static registries shared by every instance; Init adds to the player list when Config is the
	/// current player's faction, else to the AI list, and Dispose removes with the same test.
	/// </summary>
	public static List<FangZheng> ValidFangZhengs_Player=new List<FangZheng>();
	public static List<FangZheng> ValidFangZhengs_AI=new List<FangZheng>();

	/// <summary>
	/// Local positions of the count label, picked in Init by the number of soldier sprites shown.
	/// </summary>
	private Vector3 chubingDigitalPos4=new Vector3(0,0.2f,0.089f);
	private Vector3 chubingDigitalPos2=new Vector3(0,0.2f,0.060f);
	private Vector3 chubingDigitalPosOther=new Vector3(0,0.2f,0.089f);

	void Start () {

	}
	
	/// <summary>
	/// Resets every per-group field because instances come from a pool and may be reused. Skill
	/// animations are replaced first, soldier sprites are placed from the first cellCount rows of
	/// AppConfig.XiaoBingPosConfig_4, then the agents are started. aimCastle must be non-null,
	/// since its game object is the navigation target.
	/// </summary>
	public void Init(ShiLiConfig config,WuJiang wujiang,int xiaobingCount, BinType bintype,Castle aimCastle)
	{
		wuJiang = wujiang;
		if(wuJiang!=null){InitWuJiangSkillAnims();}
		else {FreeWuJiangSkillAnims();}

		ReinitSpeed=true;
		Valid=true;
		Attack=1;
		terrainEffect = null;
		CurrentState=FangZhengState.Normal;
		binType = bintype;
		Castle_Aim=aimCastle;
		// Cleared before refilling so a reused group does not keep soldiers from its previous use.
		XiaoBings.Clear();
		XiaoBingCount = xiaobingCount;
		Config = config;

		// For example, 4 sprites use chubingDigitalPos4 and 2 use chubingDigitalPos2; every other
		// count, such as 0, 1 or 3, uses chubingDigitalPosOther.
		int cellCount = GetDemoXiaoBingCount();
		if(cellCount==4){chubingDigital.transform.localPosition=chubingDigitalPos4;}
		else if(cellCount==2){chubingDigital.transform.localPosition=chubingDigitalPos2;}
		else{chubingDigital.transform.localPosition=chubingDigitalPosOther;}

		SystemControl sysControl = SystemControl.Instance;
		for(int i=0;i<cellCount;i++)
		{
			GameObject go = sysControl.GetGO_XiaoBing();
			go.transform.parent = this.transform;

			float x = AppConfig.XiaoBingPosConfig_4[i,0];
			float y = AppConfig.XiaoBingPosConfig_4[i,1];
			float z = AppConfig.XiaoBingPosConfig_4[i,2];
			go.transform.localPosition=new Vector3(x,y,z);

			go.transform.localScale=new Vector3(1,1,1);
			
			XiaoBing xb = go.GetComponent<XiaoBing>();
			xb.InitShiLi(Config,binType);
			XiaoBings.Add(xb);
		}
		
		//set movement for xiaobings
		ResetSetXiaoBingMovement();
		
		// On a fresh object SteeringAgent is still null when the facing update above runs, so that
		// call does nothing until the first Update.
		PathAgent = GetComponent<PathAgentComponent>();
		PathAgent.SetPathManager(SystemControl.Instance.PathManager);

		NavAgent = GetComponent<NavigationAgentComponent>();
		NavAgent.MoveToGameObject(aimCastle.gameObject, 0.1f);
		
		SteeringAgent = GetComponent<SteeringAgentComponent>();
		SteeringAgent.Restart();
		

		InitSpeed();
		
		// Marked complete even though MoveToGameObject was just issued, so the first Update may
		// send its own MoveToPosition request.
		m_bNavRequestCompleted = true;
		
		//set ShiLi Digital
		chubingDigital.Init();

		//add to collector
		if(Config==SystemControl.Instance.CurrentPlayerShiLi){
			ValidFangZhengs_Player.Add(this);
		}else{
			ValidFangZhengs_AI.Add(this);
		}
	}

	/// <summary>
	/// Frees any animations left from a previous Init first. The middle slot shows at most one: the
	/// terrain-immunity animation if TerrainEffect_Active, else the speed animation if
	/// BingLiMove_Active. The left-right slot takes the first active of Attack, BaoJi, CastleFire
	/// and CastleIce.
	/// </summary>
	private void InitWuJiangSkillAnims()
	{
		FreeWuJiangSkillAnims();

		if(wuJiang!=null)
		{			
			//1
			if(wuJiang.TerrainEffect_Active)
			{
				GameObject go = SystemControl.Instance.GetGO_WuJiangSkillAnim();
				go.transform.parent = this.transform;
				go.transform.localPosition = AppConfig.GetWuJiangSkillLocalPos(WuJiangSkillType.FangZheng_NoTerrainEffect);
				Anim anim = go.GetComponent<Anim>();
				string animName = AppConfig.GetWuJiangSkillAnimName(WuJiangSkillType.FangZheng_NoTerrainEffect);
				anim.Play(animName,false,true);
				WuJiangSkillAnim_Middle = go;
			}
			else if(wuJiang.BingLiMove_Active)
			{
				GameObject go = SystemControl.Instance.GetGO_WuJiangSkillAnim();
				go.transform.parent = this.transform;
				go.transform.localPosition = AppConfig.GetWuJiangSkillLocalPos(WuJiangSkillType.FangZheng_JiaShu);
				Anim anim = go.GetComponent<Anim>();
				string animName = AppConfig.GetWuJiangSkillAnimName(WuJiangSkillType.FangZheng_JiaShu);
				anim.Play(animName,false,true);
				WuJiangSkillAnim_Middle = go;
			}

			//2
			if(wuJiang.Attack_Active)
			{
				CreateLeftRightWJSkill(WuJiangSkillType.FangZheng_GongJi);
			}
			else if(wuJiang.BaoJi_Active)
			{
				CreateLeftRightWJSkill(WuJiangSkillType.FangZheng_BaoJi);
			}
			else if(wuJiang.CastleFire_Active)
			{
				CreateLeftRightWJSkill(WuJiangSkillType.FangZheng_RanShao);
			}
			else if(wuJiang.CastleIce_Active)
			{
				CreateLeftRightWJSkill(WuJiangSkillType.FangZheng_BingDong);
			}
		}
	}

	/// <summary>
	/// Takes a pooled animation object, places it by skill type and keeps it as the left-right
	/// slot, which ResetSetXiaoBingMovement mirrors to the side the group is heading.
	/// </summary>
	private void CreateLeftRightWJSkill(WuJiangSkillType skillType)
	{
		GameObject go = SystemControl.Instance.GetGO_WuJiangSkillAnim();
		go.transform.parent = this.transform;
		go.transform.localPosition = AppConfig.GetWuJiangSkillLocalPos(skillType);
		Anim anim = go.GetComponent<Anim>();
		string animName = AppConfig.GetWuJiangSkillAnimName(skillType);
		anim.Play(animName,false,true);
		WuJiangSkillAnim_LeftRight = go;
		wujiangSkillAnim_leftright = WuJiangSkillAnim_LeftRight.GetComponent<tk2dSpriteAnimation>();
	}

	/// <summary>
	/// Returns both slots to the pool and nulls them, so a second call does nothing.
	/// </summary>
	private void FreeWuJiangSkillAnims()
	{
		if(WuJiangSkillAnim_Middle!=null){MyPool.GetInstance().FreeGameObject(WuJiangSkillAnim_Middle);WuJiangSkillAnim_Middle=null;}
		if(WuJiangSkillAnim_LeftRight!=null){MyPool.GetInstance().FreeGameObject(WuJiangSkillAnim_LeftRight);WuJiangSkillAnim_LeftRight=null;}
	}

	/// <summary>
	/// Base speed per soldier type from AppConfig; an unlisted type gives 0, which makes max speed
	/// 0.
	/// </summary>
	private int GetStandardSpeed()
	{
		if(binType==BinType.CheBin){return AppConfig.FangZhengSpeed_CheBing;}
		else if(binType==BinType.DunBin){return AppConfig.FangZhengSpeed_DunBing;}
		else if(binType==BinType.GongBin){return AppConfig.FangZhengSpeed_GongBing;}
		else if(binType==BinType.QiangBin){return AppConfig.FangZhengSpeed_QiangBing;}
		else if(binType==BinType.QiBin){return AppConfig.FangZhengSpeed_QiBing;}
		else {return 0;}
	}

	/// <summary>
	/// Example: standard 10 and BingLiMove_Percent 0.3 give wujiangAdd 3; a terrain EffectSpeed of
	/// 0.25 gives terrainAdd (int)2.5 = 2, so max speed is 15 times FangZhengSpeed. The general's
	/// bonus stays a float, while the terrain bonus is truncated.
	/// </summary>
	private void InitSpeed()
	{
		ReinitSpeed=false;


		float wujiangAdd = 0f;
		if(wuJiang!=null)
		{
			if(wuJiang.BingLiMove_Active)
			{
				wujiangAdd = GetStandardSpeed() * wuJiang.BingLiMove_Percent;
			}
		}

		if(terrainEffect==null)
		{
			SteeringAgent.m_maxSpeed = AppConfig.FangZhengSpeed*(GetStandardSpeed()+wujiangAdd);
		}
		else
		{
			int terrainAdd = (int)(GetStandardSpeed() * terrainEffect.EffectSpeed);
			SteeringAgent.m_maxSpeed = (GetStandardSpeed()+wujiangAdd+terrainAdd) * AppConfig.FangZhengSpeed;
		}


	}

	//demo:xiaobing data display in is always <=4 pcs
	//chubingDigital display correct number,xiaobings play ani pcs is <=4 pcs
	private int GetDemoXiaoBingCount()
	{
		// Ceiling division capped at MaxDemoXiaoBingCount; for example, if OneDemoXiaoBingCount
		// were 100, 250 gives 2 remainder 50, so 3 sprites. A count of 0 gives 0 sprites, and 1200
		// or more returns the cap without dividing.
		if(XiaoBingCount>=1200){return AppConfig.MaxDemoXiaoBingCount;}
		int count = XiaoBingCount / AppConfig.OneDemoXiaoBingCount;
		int remainder= XiaoBingCount % AppConfig.OneDemoXiaoBingCount;
		if(remainder != 0){count++;}
		if(count > AppConfig.MaxDemoXiaoBingCount){count = AppConfig.MaxDemoXiaoBingCount;}
		return count;
	}

	void Update () {
		// Global pause is checked every frame; once the game resumes, the Pause state branch below
		// calls Continue.
		if(SystemControl.Instance.CurrentState==GameState.Pause){Pause();return;}

		if(CurrentState==FangZhengState.Normal)
		{
			// A new path request is sent only when none is pending; a true return means it was
			// accepted, so the flag then waits for a success or failure callback.
			if(m_bNavRequestCompleted && NavAgent.MoveToPosition(Castle_Aim.gameObject.transform.position, m_replanInterval)){
				m_bNavRequestCompleted = false;
			}
			ResetSetXiaoBingMovement();

			if(ReinitSpeed){InitSpeed();}
		}
		else if(CurrentState==FangZhengState.Fighting)
		{
			FightingTime-=Time.deltaTime;
			if(FightingTime<=0)
			{
				// Fight over: movement restarts at a crawl of 0.2 and ReinitSpeed makes the next
				// Normal frame restore full speed. A group with no soldiers left is disposed
				// instead.
				SteeringAgent.Restart();
				SteeringAgent.m_maxSpeed = 0.2f;
				ReinitSpeed=true;
				if(XiaoBingCount>0)
				{
					CurrentState=FangZhengState.Normal;
				}
				else
				{
					Dispose();
				}
			}
		}
		else if(CurrentState==FangZhengState.Pause)
		{
			Continue();
		}

	}

	/// <summary>
	/// Records Normal as the state to resume to and stops steering with max speed 0; a call while
	/// already paused does nothing.
	/// </summary>
	public void Pause()
	{
		if(CurrentState!=FangZhengState.Pause)
		{
			PreviousState = FangZhengState.Normal;
			CurrentState = FangZhengState.Pause;
			SteeringAgent.Pause();
			SteeringAgent.m_maxSpeed=0;
		}
	}

	/// <summary>
	/// Acts only from Pause: restarts steering at 0.2 and flags a speed recompute, as after a
	/// fight.
	/// </summary>
	public void Continue() 
	{
		if (CurrentState==FangZhengState.Pause) 
		{
			SteeringAgent.Restart();
			SteeringAgent.m_maxSpeed = 0.2f;
			ReinitSpeed=true;
			CurrentState=PreviousState;
		}
	}

	void LateUpdate(){
		// Disposes a Normal group whose count has reached 0, checked after the frame's Updates.
		if(CurrentState==FangZhengState.Normal && XiaoBingCount==0){Dispose();}
	}
	
	/// <summary>
	/// Faces soldiers by the sign of the x and z offsets to the steering agent's next waypoint; an
	/// offset of exactly 0 counts as Left or Down. The left-right skill animation goes to positive
	/// x and is rotated when heading right, and to negative x with the other rotation when heading
	/// left.
	/// </summary>
	private void ResetSetXiaoBingMovement()
	{
		if(Castle_Aim!=null && SteeringAgent!=null)
		{
			Vector3 me = this.transform.position;
			Vector3 aim = SteeringAgent.NextDest;
			float deltax = aim.x - me.x;
			float deltaz = aim.z - me.z;
			if(deltax>0)
			{
				if(deltaz>0)
				{
					SetXiaoBingMovement(XiaoBingMoveState.Right,XiaoBingMoveState.Up);
				}
				else
				{
					SetXiaoBingMovement(XiaoBingMoveState.Right,XiaoBingMoveState.Down);
				}

				if(WuJiangSkillAnim_LeftRight!=null)
				{
					Vector3 p = WuJiangSkillAnim_LeftRight.transform.localPosition;
					WuJiangSkillAnim_LeftRight.transform.localPosition = new Vector3(Mathf.Abs(p.x),p.y,p.z);
					WuJiangSkillAnim_LeftRight.transform.localEulerAngles=new Vector3(270,180,0);
				}
			}
			else
			{
				if(deltaz>0)
				{
					SetXiaoBingMovement(XiaoBingMoveState.Left,XiaoBingMoveState.Up);
				}
				else
				{
					SetXiaoBingMovement(XiaoBingMoveState.Left,XiaoBingMoveState.Down);
				}	

				if(WuJiangSkillAnim_LeftRight!=null)
				{
					Vector3 p = WuJiangSkillAnim_LeftRight.transform.localPosition;
					WuJiangSkillAnim_LeftRight.transform.localPosition = new Vector3(-Mathf.Abs(p.x),p.y,p.z);
					WuJiangSkillAnim_LeftRight.transform.localEulerAngles=new Vector3(90,0,0);
				}
			}
		}
	}
	
	/// <summary>
	/// Success and failure both reopen the request gate so Update can ask for a path again.
	/// </summary>
	void OnNavigationRequestSucceeded()
	{
		m_bNavRequestCompleted = true;
	}
	
	void OnNavigationRequestFailed() 
	{
		m_bNavRequestCompleted = true;
	}

	
	//param is xiaobings left-right movement status.
	//param is xiaobings up-down movement status.
	private void SetXiaoBingMovement(XiaoBingMoveState leftrightMove,XiaoBingMoveState updownMove)
	{
		for(int i=0;i<XiaoBings.Count;i++)
		{
			XiaoBing xb = XiaoBings[i];
			xb.SetMovement(leftrightMove,updownMove);
		}
	}

	/// <summary>
	/// Stops steering, closes the path agent, kills each soldier, returns this object to the pool,
	/// disposes the label, leaves its static list and frees skill animations.
	/// </summary>
	public void Dispose()
	{
		SteeringAgent.StopSteering();
		PathAgent.Close();

		for(int i=0;i<XiaoBings.Count;i++){XiaoBings[i].Die();}
		MyPool.GetInstance().FreeGameObject(this.gameObject);
		if(chubingDigital!=null){chubingDigital.Dispose();}

		//remove from collector
		if(Config==SystemControl.Instance.CurrentPlayerShiLi){
			ValidFangZhengs_Player.Remove(this);
		}else{
			ValidFangZhengs_AI.Remove(this);
		}

		FreeWuJiangSkillAnims();
	}
	
	/// <summary>
	/// Contact with an enemy group that still has soldiers stops this group and starts a fight of
	/// AppConfig.FightingTime seconds, registering the pair with ColliderManager. Contact with a
	/// castle of another faction does the same for the castle pair. Same-faction contacts are
	/// ignored.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag=="FANGZHENG") 
		{
			FangZheng otherFZ = other.gameObject.GetComponent<FangZheng>();
			if(otherFZ.XiaoBingCount>0 && XiaoBingCount>0 && otherFZ.Config != Config)
			{
				SteeringAgent.Pause();
				SteeringAgent.m_maxSpeed = 0;
				CurrentState = FangZhengState.Fighting;
				FightingTime= AppConfig.FightingTime;
				ColliderManager.Instance.Add(other.gameObject,this.gameObject,SystemControl.Collider_FangZheng_FangZheng);
			}
		}
		
		if(other.gameObject.tag=="CASTLE") 
		{
			Castle castle = other.GetComponent<Castle>();

			if(castle.Config != Config) 
			{
				SteeringAgent.Pause();
				CurrentState = FangZhengState.Fighting;
				FightingTime= AppConfig.FightingTime;
				ColliderManager.Instance.Add(this.gameObject,other.gameObject,SystemControl.Collider_FangZheng_Castle);
			}
		}
	}

	/// <summary>
	/// Only the target castle counts here, and only in Normal state, so a group already fighting
	/// does not restart its fight each frame.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		//attack
		if(CurrentState==FangZhengState.Normal && other.gameObject==Castle_Aim.gameObject)
		{
			Fighting(other);	
		}
	}

	//toward aim castle
	private void Fighting(Collider other)
	{
		// Own castle: the soldiers join its garrison and the group is removed. Empty enemy castle:
		// the soldiers become the garrison and the castle changes faction. Otherwise the castle
		// fight starts through OnTriggerEnter.
		Castle castle = Castle_Aim.GetComponent<Castle>();
		if(castle.Config==Config)
		{
			castle.CurrentBingLiCount+=XiaoBingCount;
			XiaoBingCount=0;
			Dispose();
		}
		else if(castle.CurrentBingLiCount==0)
		{
			castle.CurrentBingLiCount=XiaoBingCount;
			castle.Config=Config;
			castle.Reset(false);
			Dispose();
		}
		else
		{
			//toward first found target
			OnTriggerEnter(other);
		}
	}

	/// <summary>
	/// Does nothing when the general has TerrainEffect_Active. Example: 100 soldiers with
	/// EffectBinLi 0.2 gain 20; with -0.2 they lose 20 and the popup shows Minus 20. Only one popup
	/// is made, and a soldier change takes precedence over speed.
	/// </summary>
	public void TerrainEffect_On(TerrainEffect effect)
	{
		if(wuJiang!=null && wuJiang.TerrainEffect_Active){return;}

		float bingLiEffect = effect.EffectBinLi;
		float attackEffect = effect.EffectBinLi;
		float speedEffect = effect.EffectSpeed;

		terrainEffect = effect;

		bool hasLE = false;

		if(bingLiEffect!=0)
		{
			int add = (int)(XiaoBingCount*bingLiEffect);
			XiaoBingCount+=add;
			//logical effect
			GameObject goLE = SystemControl.Instance.GetGO_LogicalEffect();
			LogicalEffect le = goLE.GetComponent<LogicalEffect>();
			if(bingLiEffect>0){le.Init(this.gameObject,LogicalEffect_IconType.Bing,ADD_Minus.Add,add);}
			else{le.Init(this.gameObject,LogicalEffect_IconType.Bing,ADD_Minus.Minus,-add);}
			hasLE=true;
		}

		if(speedEffect!=0)
		{
			int add = (int)(GetStandardSpeed()*speedEffect);
			// Uses only the type's standard speed and the terrain bonus, leaving out the general's
			// speed bonus until InitSpeed runs again.
			SteeringAgent.m_maxSpeed = (GetStandardSpeed() + add) * AppConfig.FangZhengSpeed;
			//logical effect
			if(!hasLE)
			{
				GameObject goLE = SystemControl.Instance.GetGO_LogicalEffect();
				LogicalEffect le = goLE.GetComponent<LogicalEffect>();
				if(speedEffect>0){le.Init(this.gameObject,LogicalEffect_IconType.Speed,ADD_Minus.Add,add);}
				else{le.Init(this.gameObject,LogicalEffect_IconType.Speed,ADD_Minus.Minus,-add);}
				hasLE=true;
			}
		}

		// Attack is scaled by 1 plus attackEffect; for example, 0.2 turns the default 1 into 1.2.
		Attack = Attack*(1+attackEffect);
	}

	/// <summary>
	/// Resets attack to 1 and recomputes speed without terrain; the soldier count changed by
	/// TerrainEffect_On stays as it is.
	/// </summary>
	public void TerrainEffect_Off()
	{
		if(wuJiang!=null && wuJiang.TerrainEffect_Active){return;}

		Attack = 1;
		terrainEffect = null;
		InitSpeed();
	}
}
