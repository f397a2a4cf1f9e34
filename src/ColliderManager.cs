/*
 * Queues pairs of colliding game objects during a frame, then resolves each pair once in
 * LateUpdate as either a squad-versus-squad fight or a squad-versus-castle fight. Add records a
 * pair unless the same two objects, in either order, are already queued with that type. Each fight
 * turns troop counts into strength using the coefficients from AppConfig.GetRelation plus any
 * general's bonuses, then subtracts the opposing strength. It then adds the losses to the two
 * death counters and scatters smoke effects between the two objects. Init resets the counters and
 * drops queued pairs.
 */
using UnityEngine;
using System.Collections.Generic;
using DataModel;

//战斗时对撞对象管理
public class ColliderManager : MonoBehaviour
{	
	/// <summary>
	/// Set in Start, so it is null for anything that reads it before this component's Start has
	/// run.
	/// </summary>
	public static ColliderManager Instance;
	/// <summary>
	/// Pairs queued by Add since the last LateUpdate; each entry holds two objects and a
	/// ColliderType.
	/// </summary>
	public List<ColliderElement> Colliders = new List<ColliderElement>();
	public int PlayerBingLiDieCount;//玩家死亡兵力,用于确定获奖杯的数量
	/// <summary>
	/// AI-side counterpart of PlayerBingLiDieCount, raised by the same fights.
	/// </summary>
	public int AIBingLiDieCount;
	
	// Use this for initialization
	void Start()
	{
		Instance = this;
	}
	
	public void Init()
	{
		// Both counters restart at 1, not 0, and the fights below only ever add to them.
		PlayerBingLiDieCount=1;
		AIBingLiDieCount=1;
		Colliders.Clear();
	}
	
	// Update is called once per frame
	void LateUpdate()
	{
		// LateUpdate runs after every Update, so pairs added during this frame's Update calls are
		// fought in the same frame. A pair whose ColliderType matches neither case is dropped by
		// the Clear without effect.
		if(Colliders.Count>0)
		{
			for(int i=0;i<Colliders.Count;i++)
			{
				ColliderElement ce=Colliders[i];
				switch(ce.ColliderType)
				{
					case SystemControl.Collider_FangZheng_Castle:
							DoFangZheng_CastleCollider(ce.goCollider1,ce.goCollider2);
							break;
					case SystemControl.Collider_FangZheng_FangZheng:
							DoFangZheng_FangZhengCollider(ce.goCollider1,ce.goCollider2);
							break;
				}
			}
			Colliders.Clear();
		}
	}
	
	//方阵对方阵
	void DoFangZheng_FangZhengCollider(GameObject fzgo1,GameObject fzgo2)
	{
		MusicManager.Instance.PlayYingXiao_Fighting();
		
		FangZheng fz1=fzgo1.GetComponent<FangZheng>();
		FangZheng fz2=fzgo2.GetComponent<FangZheng>();
		
		float p1,p2;
		
		// p1 and p2 scale each squad's troop count into strength; the returned relation is not
		// used further in this method.
		Relation_KeZhi r=AppConfig.GetRelation(fz1.binType,fz2.binType,out p1,out p2);
			
		//在此演示 系统武将部分效果
		if(fz1.wuJiang!=null)
		{
			p1+=GetWuJiangCoefficientInFight(fz1.wuJiang);
		}
		//在此演示 系统武将部分效果
		if(fz2.wuJiang!=null)
		{
			p2+=GetWuJiangCoefficientInFight(fz2.wuJiang);
		}
			
		// Example: 100 troops at p1 1.2 against 80 at p2 1.0 give s1 120 and s2 80. fz1 keeps
		// (120-80)/1.2, truncated to 33, and fz2 gets -40, which is clamped to 0; equal strengths
		// leave both squads at 0.
		int s1=(int)(fz1.XiaoBingCount*p1);
		int s2=(int)(fz2.XiaoBingCount*p2);
		fz1.XiaoBingCount=(int)((s1-s2)/p1);
		if(fz1.XiaoBingCount<0)
		{
			fz1.XiaoBingCount=0;
		}
		fz2.XiaoBingCount=(int)((s2-s1)/p2);
		if(fz2.XiaoBingCount<0)
		{
			fz2.XiaoBingCount=0;
		}
		
		//计算玩家兵力与AI兵力死亡数量，用于获得星数计算
		if(fz1.Config==SystemControl.Instance.CurrentPlayerShiLi)
		{
			if(fz1.XiaoBingCount==0)
			{
				//计算玩家兵力死亡数量，用于获得星数计算
				PlayerBingLiDieCount=(int)(PlayerBingLiDieCount+s1/p1);			
				AIBingLiDieCount=(int)(AIBingLiDieCount+s1/p2);
			}
			else
			{
				AIBingLiDieCount=(int)(AIBingLiDieCount+s2/p2);
				PlayerBingLiDieCount=(int)(PlayerBingLiDieCount+s2/p1);
			}
		}
		else if(fz2.Config==SystemControl.Instance.CurrentPlayerShiLi)
		{
			if(fz2.XiaoBingCount==0)
			{
				PlayerBingLiDieCount=(int)(PlayerBingLiDieCount+s2/p2);
				AIBingLiDieCount=(int)(AIBingLiDieCount+s2/p1);
			}
			else
			{
				AIBingLiDieCount=(int)(AIBingLiDieCount+s1/p1);
				PlayerBingLiDieCount=(int)(PlayerBingLiDieCount+s1/p2);
			}
		}
			
		//-----------------------------------------------------------
		//爆炸效果
		int count=8;
		Vector3 v1=fzgo1.transform.position;
		Vector3 v2=fzgo2.transform.position;
		
		float minX=Mathf.Min(v1.x,v2.x);
		minX-=0.06f;
		float maxX=Mathf.Max(v1.x,v2.x);
		maxX+=0.06f;
		
		float minZ=Mathf.Min(v1.z,v2.z);
		minZ-=0.02f;
		float maxZ=Mathf.Max(v1.z,v2.z);
		maxZ+=0.02f;
	
		ShowYanWu(count,minX,maxX,minZ,maxZ);			
	}
	
	//测试演示 战斗时，系统武将效果
	float GetWuJiangCoefficientInFight(WuJiang wj)
	{
		// Returns the bonus added to a coefficient: the attack percent when active, plus the crit
		// percent when a uniform roll in 0 to 1 falls below BaoJi_Probability, so a probability of
		// 0.25 adds it about one fight in four.
		float coefficient=0;
		//攻击
		if(wj.Attack_Active)
		{
			coefficient+=wj.Attack_Percent*1.0f;
		}
		
		if(wj.BaoJi_Active)
		{
			float p=Random.Range(0.0f,1.0f);
			if(p<wj.BaoJi_Probability)
			{
				coefficient+=wj.BaoJi_Percent;
			}
		}
			
		return coefficient;

	}
	//----------
	
	//方阵 对撞 城堡
	void DoFangZheng_CastleCollider(GameObject fzgo1,GameObject castlego2)
	{
		// fzgo1 must be the squad and castlego2 the castle; exist treats the swapped pair as a
		// duplicate, but this method does not swap them.
		FangZheng fz1=fzgo1.GetComponent<FangZheng>();
		Castle castle=castlego2.GetComponent<Castle>();
		
		if(fz1==null)
		{
			Debug.Log("fz1 == null.....");	
		}
		
		SystemControl sc=SystemControl.Instance;			
		if(castle!=null && fz1.Config!=castle.Config && castle.Config!=sc.CurrentNoneShiLi && castle.Config!=sc.CurrentPlayerShiLi) //攻击中立势力的，属于电脑扩张，不属于被攻击
		{
			Map map=Map.Instance;
			AIConfig aic=map.GetAIConfig(castle.Config);	
			if(aic==null)
			{
				Debug.Log("aic == null");	
			}
			aic.Info_BeAttackedByOtherShiLi();
		}
		
		float p1,p2;
		
		
		Relation_KeZhi r=Relation_KeZhi.None;
		r=AppConfig.GetRelation(fz1.binType,castle.binType,out p1,out p2);
			
		//在此演示 系统武将部分效果
		if(fz1.wuJiang!=null)
		{
			p1+=GetWuJiangCoefficientInFight(fz1.wuJiang);
		}
		//在此演示 系统武将部分效果
		if(castle.wuJiang!=null)
		{
			// A castle's general only adds its defence percent; the attack and crit bonuses apply
			// to the attacking squad alone.
			if(castle.wuJiang.CastleBingLiDefence_Active)
			{
				p2+=castle.wuJiang.CastleBingLiDefence_Percent*1.0f;
			}
		}
		
			
		int s1=(int)(fz1.XiaoBingCount*p1);
		int s2=(int)(castle.CurrentBingLiCount*p2);
		// The owner before the fight; a castle taken changes hands below.
		ShiLiConfig castleConfig=castle.Config;
		fz1.XiaoBingCount=(int)((s1-s2)/p1);
		if(fz1.XiaoBingCount<0)
		{
			fz1.XiaoBingCount=0;
		}
		castle.CurrentBingLiCount=(int)((s2-s1)/p2);
		// The int cast truncates toward zero, so a result such as -0.5 becomes 0 and never enters
		// this branch: the castle then keeps 0 troops and does not change hands. Capture needs a
		// negative count and at least one surviving attacker.
		if(castle.CurrentBingLiCount<0)
		{
			castle.CurrentBingLiCount=0;

			if(fz1.XiaoBingCount>0) //直接占领
			{
				// Ownership passes to the attacker before Reset, and the tip below checks the new
				// owner, so it shows only when the player takes a castle that has an initial
				// general.
				castle.Config=fz1.Config;
				castle.Reset(false);
				
				if(castle.Config==SystemControl.Instance.CurrentPlayerShiLi && castle.InitWuJiang!=null)
				{
					SystemControl.Instance.ShowGameTip(castle.WuJiangName.text+" 已归顺我方",2);	
				}
				
				if(fz1.Config==SystemControl.Instance.CurrentPlayerShiLi)
				{
					MusicManager.Instance.PlayYingXiao_ZhanLinQitaCastle();
				}
				else if(castleConfig==SystemControl.Instance.CurrentPlayerShiLi)
				{
					MusicManager.Instance.PlayYingXiao_CastleBeiZhanLin();
				}
				else
				{
					MusicManager.Instance.PlayYingXiao_Fighting();
				}
			}
			else //双方都剩下0
			{
				MusicManager.Instance.PlayYingXiao_Fighting();
			}
		}
		else
		{
			MusicManager.Instance.PlayYingXiao_Fighting();
			
			//命中率
			//此在战斗统一演示 进攻方武将效果，可改成玩家的武将点击此武将效果时才延迟故障效果
			if(fz1.wuJiang!=null)
			{
				WuJiang wj=fz1.wuJiang;
				if(wj.CastleFire_Active)
				{
					// The probability is scaled to a percent and compared with an integer roll
					// from 0 to 99, so 0.3 succeeds on rolls 0 to 29, 30 times in 100. Fire is
					// checked first, and ice is tried only when fire is not active.
					float chance=wj.CastleFire_Probability;
					
					chance*=100.0f;
					int roll=Random.Range(0,100);
					if(roll<chance)
					{
						castle.AttachedEffectToCastle(AttachedEffect.Fire,wj.CastleFire_Seconds,wj.CastleFire_DamagePersecond);
					}
				}
				else if(wj.CastleIce_Active)
				{		
					float chance=wj.CastleIce_Probability;	
					chance*=100.0f;
					int roll=Random.Range(0,100);
					if(roll<chance)
					{
						castle.AttachedEffectToCastle(AttachedEffect.Ice,wj.CastleIce_Seconds,0);
					}
				}
			}
		}
		
		//计算玩家兵力与AI兵力死亡数量，用于获得星数计算
		if(castleConfig==SystemControl.Instance.CurrentPlayerShiLi)
		{
			if(castle.CurrentBingLiCount==0)
			{
				PlayerBingLiDieCount=(int)(PlayerBingLiDieCount+s2/p2);
				AIBingLiDieCount=(int)(AIBingLiDieCount+s2/p1);
			}
			else
			{
				AIBingLiDieCount=(int)(AIBingLiDieCount+s1/p1);
				PlayerBingLiDieCount=(int)(PlayerBingLiDieCount+s1/p2);	
			}
		}
		else if(fz1.Config==SystemControl.Instance.CurrentPlayerShiLi)
		{
			if(fz1.XiaoBingCount==0)
			{
				PlayerBingLiDieCount=(int)(PlayerBingLiDieCount+s1/p1);
				AIBingLiDieCount=(int)(AIBingLiDieCount+s1/p2);
			}
			else
			{
				AIBingLiDieCount=(int)(AIBingLiDieCount+s2/p2);
				PlayerBingLiDieCount=(int)(PlayerBingLiDieCount+s2/p1);
			}
		}
		
					
		//-----------------------------------------------------------
		//爆炸效果
		int count=8;
		// Eight puffs are spread over the box spanning both positions, widened by 0.06 on each
		// side in x and 0.02 on each side in z.
		Vector3 v1=fzgo1.transform.position;
		Vector3 v2=castlego2.transform.position;
		
		float minX=Mathf.Min(v1.x,v2.x);
		minX-=0.06f;
		float maxX=Mathf.Max(v1.x,v2.x);
		maxX+=0.06f;
		
		float minZ=Mathf.Min(v1.z,v2.z);
		minZ-=0.02f;
		float maxZ=Mathf.Max(v1.z,v2.z);
		maxZ+=0.02f;
	
		ShowYanWu(count,minX,maxX,minZ,maxZ);			
	}
			
	void ShowYanWu(int count,float minX,float maxX,float minZ,float maxZ)
	{		
		SystemControl sc=SystemControl.Instance;
		for(int i=0;i<count;i++)
		{			
			// Each effect object comes from SystemControl and is placed at a fixed height of 0.11,
			// with random x and z inside the box.
			GameObject go=sc.GetGO_Effect();
			
			float x=Random.Range(minX,maxX);
			float z=Random.Range(minZ,maxZ);
			go.transform.position=new Vector3(x,0.11f,z);
			
			Anim an=go.GetComponent<Anim>();
			an.Play("Fighting_YanWu",true,false);				
		}	
	}
	
	//对撞对象入队
	public void Add(GameObject go1,GameObject go2,int collidertype)
	{
		// A second report of the same pair in the same frame is ignored, so a collision that both
		// objects report is fought only once.
		if(!exist(go1,go2,collidertype))
		{
			ColliderElement element=new ColliderElement();
			element.goCollider1=go1;
			element.goCollider2=go2;
			element.ColliderType=collidertype;
			Colliders.Add(element);	
		}
	}
	
	//判断是否已存在队列中
	bool exist(GameObject go1,GameObject go2,int collidertype)
	{
		// Linear scan of this frame's queue; entries match on type, then on the two objects in
		// either order.
		for(int i=0;i<Colliders.Count;i++)
		{
			ColliderElement ce=Colliders[i];
			if(ce.ColliderType==collidertype)
			{
				if(ce.goCollider1==go1 && ce.goCollider2==go2)
				{
					return true;	
				}
				else if(ce.goCollider2==go1 && ce.goCollider1==go2)
				{
					return true;	
				}
			}
		}
		
		return false;
	}
}
