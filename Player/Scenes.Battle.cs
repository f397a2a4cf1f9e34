// The battle's part of the main scene: the factions, the prefabs the spawners copy through the pool,
// the path-finding grid and manager, the collision manager, the gesture control and its trigger box,
// the place coins fly to, and the two tutorial maps (GuideMap1/2, built from the layouts of levels 1
// and 2) that the big map opens. The battlefield is the X/Z plane under GameCamera; sizes on it are in
// layout units times Levels.S, as the level layouts are.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	const float S = Levels.S;

	static partial void BuildBattle()
	{
		sc.ShiLiConfigs = new ShiLiConfig[] { Faction(ShiLiType.None, new Color(0.7f, 0.7f, 0.7f), null),
			Faction(ShiLiType.Shu, new Color(1, 0.85f, 0.2f), "Huang"), Faction(ShiLiType.Wei, new Color(0.3f, 0.5f, 1), "Lan"),
			Faction(ShiLiType.Wu, new Color(0.3f, 0.8f, 0.3f), "Lv") };
		sc.CurrentNoneShiLi = sc.ShiLiConfigs[0];
		sc.CurrentPlayerShiLi = sc.ShiLiConfigs[1];
		sc.MapParent = Obj("MapParent", null);
		// Cells of 0.02 over 0.48 x 0.68 layout units around the origin: the battlefield and a margin.
		sc.GridComponent = Add<ObstacleGridComponent>(Obj("GridComponent", null));
		sc.GridComponent.m_origin = new Vector3(-0.24f * S, 0, -0.34f * S);
		sc.GridComponent.m_cellSize = 0.02f * S;
		sc.GridComponent.m_numCols = 24;
		sc.GridComponent.m_numRows = 34;
		sc.PathManager = Add<PathManagerComponent>(Obj("PathManager", null));
		sc.PathManager.m_pathTerrainComponent = sc.GridComponent;
		Add<ColliderManager>(Obj("ColliderManager", null));
		sc.playerGestureCtrl = Add<PlayerGestureControl>(Obj("PlayerGestureControl", null));
		sc.playerGestureCtrl.SystemCtrl = sc;
		// Stretched by a drag from the origin castle: 2 world units long along its x, it meets the castles' CASTLE_DIR boxes.
		GameObject trigger = Obj("CastleColliderTriger", null, 0, CastleColliderTriger.Y, 0);
		Box(trigger, new Vector3(2, 0.02f, 0.04f * S), Vector3.zero, true);
		Add<CastleColliderTriger>(trigger);
		sc.UIGoldCooridate = Add<UI_GameCooridateChange>(Obj("UIGoldCooridate", uiCamera.transform.parent.gameObject, -0.3f, 0.7f, 0));
		BattlePrefabs();

		Map map = GuideMap(1);
		Guide_SmallMap1 guide1 = Add<Guide_SmallMap1>(map.gameObject);
		guide1.waitingTime = 1;
		guide1.touchControl = touch;
		guide1.systemControl = sc;
		// Its hand (uigesture) is the battle's, UI_Gesture_Game: the screens' part, built after this one, links it.
		guide1.WanJiaCastles = new List<Guide_BringFront>();
		guide1.BingLiObjs = new List<Guide_BringFront>();
		guide1.GestureFroms = new List<UI_GameCooridateChange>();
		foreach (Castle c in map.PlayerInitCastles)
		{
			guide1.WanJiaCastles.Add(Add<Guide_BringFront>(c.gameObject));
			Add<Guide_BringFront>(c.GO_bingLi).includeChild = true;
			guide1.BingLiObjs.Add(c.GO_bingLi.GetComponent<Guide_BringFront>());
			guide1.GestureFroms.Add(Add<UI_GameCooridateChange>(c.gameObject));
		}
		guide1.GestureTo = Add<UI_GameCooridateChange>(map.Castles[2].gameObject);
		sc.GuideMap1 = map;

		map = GuideMap(2);
		Guide_SmallMap2 guide2 = Add<Guide_SmallMap2>(map.gameObject);
		guide2.waitingTime = 2;
		guide2.touchControl = touch;
		guide2.systemcontrolIns = sc;
		guide2.KongBaiCastle = Add<Guide_BringFront>(map.Castles[1].gameObject);
		guide2.bingtypes = new List<Guide_BringFront>();
		foreach (int i in new int[] { 0, 2, 3 })
		{
			guide2.bingtypes.Add(Add<Guide_BringFront>(map.Castles[i].bingtypeCtrl.gameObject));
		}
		sc.GuideMap2 = map;
		sc.GuideMap1.gameObject.SetActiveRecursively(false);
		sc.GuideMap2.gameObject.SetActiveRecursively(false);
	}

	/// <summary>A tutorial map in the scene, laid out as the level of that ID, with copies of the castle prefab.</summary>
	static Map GuideMap(int id)
	{
		return Levels.Build(id, () => (GameObject)Object.Instantiate(sc.Prefab_Castle), sc.GetConfig,
			wj => sc.wuJiangMgr.wuJiangs.Find(w => w.ID == wj).gameObject);
	}

	/// <summary>A faction's colour (its troops'), its castles' sprites and its soldiers' clips (the neutral one marches none).</summary>
	static ShiLiConfig Faction(ShiLiType type, Color color, string clips)
	{
		ShiLiConfig c = Add<ShiLiConfig>(Obj("ShiLi_" + type, null));
		c.ShiLiType = type;
		// The castles' art carries the faction's colour: their tint is white, which the setup dims and the battle restores.
		c.ChengBaoColor = Color.white;
		c.BingLiColor = color;
		c.CastleName_Big = "Castle_Big_" + type;
		c.CastleName_Middle = "Castle_Middle_" + type;
		c.CastleName_Samll = "Castle_Small_" + type;
		if (clips != null)
		{
			c.QiangbinAnimName = "Bin_Qiangbing_" + clips;
			c.DunbinAnimName = "Bin_Dunbing_" + clips;
			c.GongbinAnimName = "Bin_Gongbing_" + clips;
			c.QibinAnimName = "Bin_Qibing_" + clips;
			c.ChebinAnimName = c.ChebinAnimNameBei = "Bin_Chebing_" + clips;
		}
		return c;
	}

	static void BattlePrefabs()
	{
		sc.Prefab_Castle = CastlePrefab();

		GameObject go = Prefab("FangZheng");
		go.tag = SystemControl.ConstFangZheng;
		Box(go, new Vector3(0.04f * S, 0.04f, 0.04f * S), Vector3.zero, true);
		FangZheng fz = Add<FangZheng>(go);
		Add<PathAgentComponent>(go);
		Add<NavigationAgentComponent>(go);
		Add<SteeringAgentComponent>(go);
		fz.chubingDigital = Add<ChubingDigital>(Numbers(go, "Digital").gameObject);
		fz.chubingDigital.fangZheng = fz;
		sc.Prefab_FangZheng = go;

		go = Prefab("XiaoBing");
		Animated(go);
		Add<XiaoBing>(go);
		sc.Prefab_XiaoBing = go;

		go = Prefab("Arrow");
		Sprite(go);
		Add<Arrow>(go);
		sc.Prefab_Arrow = go;

		sc.Prefab_Effect = AnimPrefab("Effect");
		sc.Prefab_Effect.tag = SystemControl.ConstEffect;
		sc.Prefab_WuJiangSkillAnim = AnimPrefab("WuJiangSkillAnim");

		go = Prefab("LogicalEffect");
		LogicalEffect le = Add<LogicalEffect>(go);
		le.icon = Sprite(Obj("Icon", go, -0.03f * S, 0, 0));
		le.symbol = Sprite(Obj("Symbol", go, -0.015f * S, 0, 0));
		le.numberShow = Numbers(go, "Number");
		sc.Prefab_LogicalEffect = go;

		sc.Prefab_Fire = ParticlePrefab("Fire");
		sc.Prefab_Ice = ParticlePrefab("Ice");

		go = Prefab("Coin");
		go.tag = SystemControl.ConstCoin;
		Box(go, new Vector3(0.05f * S, 0.02f, 0.05f * S), Vector3.zero, false);
		Coin coin = Add<Coin>(go);
		coin.background = Sprite(Obj("Background", go));
		coin.coin = Sprite(Obj("Coin", go));
		Add<UI_GameCooridateChange>(go);
		sc.Prefab_Coin = go;

		sc.Prefab_AIConfig = Prefab("AIConfig");
		Add<AIConfig>(sc.Prefab_AIConfig);
		sc.Prefab_AIYuanBing = Prefab("AIYuanBing");
		Add<AIYuanBing>(sc.Prefab_AIYuanBing);
		sc.Prefab_Occupation = Prefab("Occupation");
		Add<FootprintComponent>(sc.Prefab_Occupation);

		go = Prefab("Map");
		Map map = Add<Map>(go);
		map.go_Background = Obj("Background", go);
		Look(map.go_Background);
		// Lists as the prefab keeps them, empty: the level data fills them.
		map.Castles = new List<Castle>();
		map.AIYuanBings = new List<AIYuanBing>();
		map.AIConfigs = new List<AIConfig>();
		map.Occupations = new List<GameObject>();
		map.TerrainEffects = new List<TerrainEffect>();
		map.UnlockWuJiangs = new List<WuJiang>();
		sc.Preafb_Map = go;

		sc.Prefab_TerrainEffect_CaoDi = TerrainPrefab(SystemControl.ConstTerrainEffect_CaoDiXianJing);
		sc.Prefab_TerrainEffect_ShaMo = TerrainPrefab(SystemControl.ConstTerrainEffect_ShaMoXianJing);
		sc.Prefab_TerrainEffect_XueDi = TerrainPrefab(SystemControl.ConstTerrainEffect_XueDiXianJing);
	}

	/// <summary>
	/// A castle: its sprite, a collider tagged CASTLE and a wider, lower one tagged CASTLE_DIR that the
	/// drag's trigger meets; the selection light, the general's place and name, the troop bar (six
	/// bars, the small, middle and big castles' segments on bars 0, 2 and 4), the troop type, the name.
	/// </summary>
	static GameObject CastlePrefab()
	{
		GameObject go = Prefab("Castle");
		go.tag = SystemControl.ConstCastle;
		Castle c = Add<Castle>(go);
		Add<AI>(go);
		NumberShow n = Add<NumberShow>(go);
		n.Setting = numbers;
		n.NumberPosition = go;
		Sprite(go);
		Box(go, new Vector3(0.06f * S, 0.1f, 0.06f * S), new Vector3(0, 0.05f, 0), false);
		GameObject dir = Obj("Dir", go);
		dir.tag = SystemControl.ConstCastleDir;
		Box(dir, new Vector3(0.1f * S, 0.02f, 0.1f * S), new Vector3(0, 0.01f, 0), false);
		c.GO_SelectLight = Obj("SelectLight", go);
		Sprite(c.GO_SelectLight);
		c.GO_WuJiang = Obj("WuJiang", go);
		c.WuJiangPosition = Obj("WuJiangPosition", c.GO_WuJiang, 0, 0.06f, 0.03f * S).transform;
		c.WuJiangName = TextMesh(c.GO_WuJiang, "WuJiangName");
		c.GO_bingLi = Obj("BingLi", go, 0, 0.1f, -0.04f * S);
		c.sprites_BingLis = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			c.sprites_BingLis[i] = Obj("Bar" + i, c.GO_bingLi);
		}
		c.sprites_smallBingLi = Segments(c.sprites_BingLis[0], 2);
		c.sprites_middleBingLi = Segments(c.sprites_BingLis[2], 4);
		c.sprites_bigBingLi = Segments(c.sprites_BingLis[4], 6);
		c.BingLiPercentColor = new Color(0.3f, 0.3f, 0.3f);
		c.BingLiPercentColor_Half = new Color(0.65f, 0.65f, 0.65f);
		GameObject type = Obj("BinType", go);
		Sprite(type);
		c.bingtypeCtrl = Add<BingTypeControl>(type);
		c.bingtypeCtrl.BinType = type.transform;
		c.txtCastleName = TextMesh(go, "Name");
		return go;
	}

	static tk2dSprite[] Segments(GameObject bar, int count)
	{
		tk2dSprite[] s = new tk2dSprite[count];
		for (int i = 0; i < count; i++)
		{
			s[i] = Sprite(Obj("Segment" + i, bar, i * 0.012f * S, 0, 0));
		}
		return s;
	}

	static GameObject AnimPrefab(string name)
	{
		GameObject go = Prefab(name);
		Animated(go);
		Add<Anim>(go);
		return go;
	}

	/// <summary>Fire and ice: particles the map clears with the other effects (tag EFFECT).</summary>
	static GameObject ParticlePrefab(string name)
	{
		GameObject go = Prefab(name);
		go.tag = SystemControl.ConstEffect;
		Add<ParticleControl>(go).Emitter = Add<ParticleEmitter>(go);
		return go;
	}

	/// <summary>A terrain of unit size (the level data scales it), a trigger for the formations that cross it.</summary>
	static GameObject TerrainPrefab(string tag)
	{
		GameObject go = Prefab(tag);
		go.tag = tag;
		Box(go, Vector3.one, Vector3.zero, true);
		Add<TerrainEffect>(go);
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger)
	{
		BoxCollider b = Add<BoxCollider>(go);
		b.size = size;
		b.center = center;
		b.isTrigger = trigger;
		return b;
	}
}
