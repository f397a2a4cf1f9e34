// The level data, made as the editor made it: level maps built as objects (castles, AI configs,
// reinforcements, terrain, occupations, the map's lists filled) and written by the game's own
// MapManager.SaveMaps to Assets/Resources/maps.txt (run the Player with --save-maps). The scene's two
// tutorial maps (SystemControl.GuideMap1/2) are built from the layouts of levels 1 and 2.
// Positions are on the X/Z plane of the battlefield, written in layout units that S turns into world
// units: 0.1 is 80 screen points under GameCamera, whose 480 points span 1 unit (size 0.5).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Levels
{
	public static readonly int[] IDs = { 1, 2, 3, 4, 30 };
	/// <summary>World units per layout unit: the layouts span 0.4 x 0.6 of them, the screen's 0.67 x 1 world units.</summary>
	public const float S = 0.5f / 0.3f;

	static Map map;
	static Func<GameObject> newCastle;
	static Func<ShiLiType, ShiLiConfig> config;
	static Func<int, GameObject> general;

	public static void Save()
	{
		List<Map> maps = new List<Map>();
		foreach (int id in IDs)
		{
			maps.Add(Build(id, () => new GameObject("Castle").AddComponent<Castle>().gameObject, Faction, General));
		}
		MapManager.GetInstance().SaveMaps(maps.ToArray());
		Console.WriteLine("saved " + maps.Count + " maps to " + System.IO.Path.Combine(Application.dataPath, "Resources", "maps.txt"));
	}

	static ShiLiConfig Faction(ShiLiType type)
	{
		ShiLiConfig c = new GameObject(type.ToString()).AddComponent<ShiLiConfig>();
		c.ShiLiType = type;
		return c;
	}

	static GameObject General(int id)
	{
		GameObject go = new GameObject("WuJiang" + id);
		go.AddComponent<WuJiang>().ID = id;
		return go;
	}

	/// <summary>
	/// Level id as a Map object: castles made by castleMaker (blank ones for the data, copies of the
	/// castle prefab in the scene), factions and generals found by the functions given.
	/// </summary>
	public static Map Build(int id, Func<GameObject> castleMaker, Func<ShiLiType, ShiLiConfig> factions, Func<int, GameObject> generals)
	{
		newCastle = castleMaker;
		config = factions;
		general = generals;
		map = new GameObject("Map" + id).AddComponent<Map>();
		map.ID = id;
		map.Init_FightType = FightType.Occputy;
		map.Init_FightTime = 300;
		map.Init_AIYB_Enable = false;
		map.Castles = new List<Castle>();
		map.PlayerInitCastles = new List<Castle>();
		map.OtherInitCastles = new List<Castle>();
		map.AIConfigs = new List<AIConfig>();
		map.AIYuanBings = new List<AIYuanBing>();
		map.Occupations = new List<GameObject>();
		map.TerrainEffects = new List<TerrainEffect>();
		map.UnlockWuJiangs = new List<WuJiang>();
		switch (id)
		{
			case 1:
				map.Init_Title = "初出茅庐";
				C(ShiLiType.Shu, CastleSize.Middle, BinType.QiangBin, 1000, -0.1f, -0.2f);
				C(ShiLiType.Shu, CastleSize.Small, BinType.DunBin, 800, 0.1f, -0.2f);
				C(ShiLiType.None, CastleSize.Small, BinType.GongBin, 0, 0, 0);
				C(ShiLiType.Wei, CastleSize.Small, BinType.QiangBin, 300, 0, 0.2f);
				AI(0, 0, 60);
				break;
			case 2:
				map.Init_Title = "兵种相克";
				C(ShiLiType.Shu, CastleSize.Big, BinType.QiangBin, 1500, 0, -0.2f);
				C(ShiLiType.None, CastleSize.Small, BinType.GongBin, 0, -0.12f, 0);
				C(ShiLiType.Wei, CastleSize.Middle, BinType.DunBin, 800, 0.12f, 0.05f);
				C(ShiLiType.Wei, CastleSize.Small, BinType.GongBin, 500, 0, 0.22f);
				AI(0, 0, 60);
				break;
			case 3:
				// The AI attacks every 6 s; reinforcements come when the 30 s countdown runs out.
				map.Init_Title = "魏军来袭";
				map.Init_FightTime = 30;
				map.Init_AIYB_Enable = true;
				map.Init_AIYB_AddTime = 30;
				C(ShiLiType.Shu, CastleSize.Big, BinType.QiangBin, 1500, -0.1f, -0.2f);
				C(ShiLiType.Shu, CastleSize.Small, BinType.GongBin, 600, 0.1f, -0.2f);
				C(ShiLiType.None, CastleSize.Middle, BinType.DunBin, 300, 0, 0);
				C(ShiLiType.Wei, CastleSize.Big, BinType.QiBin, 1200, 0.1f, 0.2f, 4);
				C(ShiLiType.Wei, CastleSize.Small, BinType.QiangBin, 800, -0.1f, 0.2f);
				AI(80, 1, 12);
				AIYuanBing yb = Part<AIYuanBing>("AIYuanBing", 0.16f, 0.27f);
				yb.Init_ShiLi = config(ShiLiType.Wei);
				yb.Init_BinType = BinType.QiBin;
				yb.Init_ZengYuanBingLiCount = 1000;
				map.AIYuanBings.Add(yb);
				break;
			case 4:
				// 曹操 raises the Wei castle's troops faster; an obstacle lies between castles 1 and 3,
				// grass that costs foot soldiers troops and speed between castles 2 and 4; coins.
				map.Init_Title = "曹营";
				map.Init_CoinEnable = true;
				map.Init_CoinInterval = 5;
				C(ShiLiType.Shu, CastleSize.Big, BinType.QiangBin, 1500, -0.1f, -0.2f);
				C(ShiLiType.Shu, CastleSize.Small, BinType.GongBin, 600, 0.1f, -0.2f);
				C(ShiLiType.None, CastleSize.Small, BinType.GongBin, 200, -0.1f, 0.08f);
				C(ShiLiType.Wei, CastleSize.Big, BinType.DunBin, 1200, 0.1f, 0.2f, 6);
				AI(0, 0.5f, 20);
				GameObject wall = Part<FootprintComponent>("Occupation", -0.1f, -0.06f).gameObject;
				wall.transform.localScale = new Vector3(0.1f * S, 0.05f, 0.02f * S);
				map.Occupations.Add(wall);
				TerrainEffect grass = Part<TerrainEffect>("CaoDi", 0.1f, 0);
				grass.gameObject.tag = SystemControl.ConstTerrainEffect_CaoDiXianJing;
				grass.transform.localScale = new Vector3(0.1f * S, 0.02f, 0.06f * S);
				grass.EffectBinTypes.AddRange(new BinType[] { BinType.QiangBin, BinType.DunBin, BinType.GongBin });
				grass.EffectBinLi = -0.1f;
				grass.EffectSpeed = -0.3f;
				map.TerrainEffects.Add(grass);
				break;
			case 30:
				map.Init_Title = "决战";
				C(ShiLiType.Shu, CastleSize.Big, BinType.QiangBin, 1500, 0, -0.2f);
				C(ShiLiType.None, CastleSize.Small, BinType.DunBin, 100, -0.1f, 0);
				C(ShiLiType.Wei, CastleSize.Middle, BinType.QiangBin, 600, 0.1f, 0.2f);
				AI(0, 0.5f, 20);
				break;
		}
		map.Init_MaxWuJiangCount = map.PlayerInitCastles.Count;
		return map;
	}

	static T Part<T>(string name, float x, float z) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = map.transform;
		go.transform.localPosition = new Vector3(x * S, 0, z * S);
		return go.AddComponent<T>();
	}

	/// <summary>A castle: owner, size, troop type, troops, place, and the ID of its general (none by default).</summary>
	static void C(ShiLiType owner, CastleSize size, BinType type, int troops, float x, float z, int wuJiang = -1)
	{
		GameObject go = newCastle();
		go.transform.parent = map.transform;
		go.transform.localPosition = new Vector3(x * S, 0, z * S);
		Castle c = go.GetComponent<Castle>();
		c.ID = map.Castles.Count + 1;
		c.InitConfig = config(owner);
		c.InitCastleSize = size;
		c.InitBingType = type;
		c.InitBingLiCount = troops;
		c.InitCastleName = map.Init_Title + c.ID;
		c.InitWuJiang = wuJiang < 0 ? null : general(wuJiang);
		map.Castles.Add(c);
		(owner == ShiLiType.Shu ? map.PlayerInitCastles : map.OtherInitCastles).Add(c);
	}

	/// <summary>Wei's AI: its starting aggression (past 70 it attacks the player), growth per second, and seconds per two attacks.</summary>
	static void AI(float hv, float hvSpeed, float interval)
	{
		AIConfig ai = Part<AIConfig>("AIConfig", 0, 0);
		ai.Init_Config = config(ShiLiType.Wei);
		ai.Init_HV = hv;
		ai.Init_HVAddSpeed = hvSpeed;
		ai.Init_HVBeginAttackOtherShiLi = 30;
		ai.Init_HVOnlyAttackOtherShiLi = 70;
		ai.Init_HVAddWhenBeAttacked = 10;
		ai.Init_AttackInterval_Time = interval;
		ai.Init_AttackInterval_Count = 2;
		map.AIConfigs.Add(ai);
	}
}
