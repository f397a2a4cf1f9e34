/*
 * Saves progress through CommonDataMgr and reads it back after Restart. Restart nulls the private
 * static Instance field by reflection, so GetInstance builds a new manager that loads the "CD"
 * file from persistentDataPath.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SaveTests
{
	/// <summary>A new start of the program: the save manager is made again and reads the file.</summary>
	static CommonDataMgr Restart()
	{
		// Without this, the next GetInstance could return the manager already holding the values
		// in memory, and the file would go untested.
		typeof(CommonDataMgr).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return CommonDataMgr.GetInstance();
	}

	[Fact]
	public void ProgressIsSavedAndReadBackAtTheNextStart()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		CommonDataMgr mgr = Restart();
		// An empty folder means a new save, starting with 888 coins.
		Assert.True(mgr.IsNew());
		Assert.Equal(888, mgr.ComData.CoinCount);

		mgr.ComData.CoinCount = 1234;
		WuJiangData general = mgr.GetWuJiangData(3);
		general.Init_IsLock = false;
		general.Init_IsBuyed = true;
		general.Init_InChuZhengList = true;
		general.Init_InChuZhengListIndex = 2;
		GuangKaiData level = mgr.GetUIMapCastleInfo(5);
		level.InitIsLock = false;
		level.IsAttackSucess = true;
		level.Stars = 2;
		mgr.ComData.GKDatas.DefaultGuangKaiID = 5;
		// SaveAll must leave a file named CD in the save folder.
		mgr.SaveAll();
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "CD")));

		mgr = Restart();
		Assert.False(mgr.IsNew());
		Assert.Equal(1234, mgr.ComData.CoinCount);
		general = mgr.GetWuJiangData(3);
		Assert.True(general.Init_IsBuyed && general.Init_InChuZhengList && !general.Init_IsLock);
		Assert.Equal(2, general.Init_InChuZhengListIndex);
		level = mgr.GetUIMapCastleInfo(5);
		Assert.True(level.IsAttackSucess && !level.InitIsLock);
		Assert.Equal(2, level.Stars);
		Assert.Equal(5, mgr.ComData.GKDatas.DefaultGuangKaiID);
		// After the reload and the second lookup of level 5, the level list holds exactly one
		// entry.
		Assert.Single(mgr.ComData.GKDatas.datas);
	}
}
