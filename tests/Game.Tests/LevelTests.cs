/*
 * Checks that each level MapManager builds at start-up matches one laid out directly by
 * Levels.Build, compared as text through Describe. Also checks that Levels.Save reproduces the
 * committed maps.txt byte for byte.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>What a level holds: its settings, each castle, and its other parts.</summary>
	static string Describe(Map m)
	{
		List<string> s = new List<string> { m.ID + " " + m.Init_Title + " " + m.Init_FightTime + " " + m.Init_AIYB_Enable + " " + m.Init_AIYB_AddTime
			+ " " + m.Init_CoinEnable + " " + m.Init_CoinInterval + " " + m.Init_MaxWuJiangCount };
		foreach (Castle c in m.Castles)
		{
			// A castle without a general is written as -1, so both sides still compare line for
			// line.
			s.Add(c.ID + " " + c.InitConfig.ShiLiType + " " + c.InitCastleSize + " " + c.InitBingType + " " + c.InitBingLiCount + " "
				+ c.transform.localPosition + " " + (c.InitWuJiang == null ? -1 : c.InitWuJiang.GetComponent<WuJiang>().ID));
		}
		// Only the counts of these parts are compared, not their contents.
		s.Add(m.AIConfigs.Count + " " + m.AIYuanBings.Count + " " + m.Occupations.Count + " " + m.TerrainEffects.Count);
		return string.Join("\n", s);
	}

	[Fact]
	public void EveryLevelIsBuiltFromTheLevelDataAsLaidOut()
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6");
		SystemControl sc = SystemControl.Instance;
		foreach (int id in Levels.IDs)
		{
			Map map = MapManager.GetInstance().GetMap(id);
			// Build gets the same config and general lookups the game uses, so any difference can
			// only come from the level data.
			Map laidOut = Levels.Build(id, () => new GameObject().AddComponent<Castle>().gameObject, sc.GetConfig, wj => sc.wuJiangMgr.GetWuJiangByID(wj).gameObject);
			Assert.Equal(Describe(laidOut), Describe(map));
			// Every built map must be marked as dynamically created and parented under MapParent.
			Assert.True(map.IsDynamicCreated && map.transform.parent == sc.MapParent.transform);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SavingTheLevelsWritesTheLevelDataFile()
	{
		string data = Application.dataPath;
		byte[] committed = File.ReadAllBytes(Path.Combine(data, "Resources", "maps.txt"));
		// Redirecting dataPath makes Save write into a temporary folder instead of over the
		// committed file.
		Application.dataPath = Directory.CreateTempSubdirectory().FullName;
		try
		{
			PlayerSession.Start();
			Levels.Save();
			Assert.Equal(committed, File.ReadAllBytes(Path.Combine(Application.dataPath, "Resources", "maps.txt")));
		}
		finally
		{
			// dataPath is static, so it is restored even when an assertion fails, keeping later
			// tests on the real data.
			Application.dataPath = data;
		}
	}
}
