/*
 * Drives the game through scripted PlayerSession commands to check the shop: page tabs, recruiting
 * a general with coins and the saved data, and the billing answers for gold packs and the special
 * offer. Printed captures console output during commands by swapping Console.Out and restoring it
 * afterwards. OpenShop starts a session and waits through startup before opening the store. Each
 * test ends by requiring Engine.Errors to be empty.
 */
using System;
using System.IO;
using DataModel;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>Runs the commands and returns what the game printed meanwhile (Debug.Log and the activity).</summary>
	static string Printed(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			PlayerSession.Do(commands);
		}
		finally
		{
			// Restored in finally so a command that throws does not leave later output going into
			// the discarded writer.
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	static void OpenShop()
	{
		PlayerSession.Start();
		// Six seconds is the wait StartTests uses to reach the main menu, so the map and store
		// buttons exist when pressed.
		PlayerSession.Do("wait 6", "press LoadBigMap", "press OpenStore");
	}

	[Fact]
	public void TabsSwitchPagesAndAGeneralIsRecruitedWithCoins()
	{
		OpenShop();
		PlayerSession.Do("tap Navi_DaoJu");
		Assert.True(UIShop.Instance.Page_DaoJu.active);
		Assert.False(UIShop.Instance.Page_WuJiang.active);

		CommonDataMgr.GetInstance().ComData.CoinCount = 5000;
		PlayerSession.Do("tap Navi_WuJiang", "tap ShopWuJiang4", "press ShopRecruitWuJiang");

		Assert.True(UIShop.Instance.Page_WuJiang.active);
		// Recruiting general 4 takes 2000 of the 5000 coins set above, leaving 3000.
		Assert.Equal(3000, SystemControl.Instance.GetCurrentCoinCount());
		Assert.True(WuJiangManager.Instance.GetWuJiangByID(4).Init_IsBuyed);
		// Reading the save file back shows the purchase was written to disk, not only kept in
		// memory.
		Reader save = new Reader(Path.Combine(Application.persistentDataPath, "CD"));
		CommonData saved = (CommonData)save.Read(new CommonData());
		save.Close();
		Assert.Equal(3000, saved.CoinCount);
		Assert.True(saved.WJdatas.wujiangsData.Find(d => d.ID == 4).Init_IsBuyed);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AGoldPackIsAnsweredUnpaidAndOnlyAPaidAnswerAddsCoins()
	{
		OpenShop();
		// No coins are set here, so the recruit fails at the starting 888 and the gold pack
		// request follows.
		string said = Printed("tap ShopWuJiang4", "press ShopRecruitWuJiang", "press BuyGold2");

		Assert.Contains("billingPointUp 2 BUYGOLD 1", said);
		// An answer of 10 leaves the coins at 888 and the billing panel closed.
		Assert.Contains("billingPointCB:10", said);
		Assert.False(SystemControl.Instance.UI_GO_ShopJiFei.active);
		Assert.Equal(888, SystemControl.Instance.GetCurrentCoinCount());
		Assert.False(WuJiangManager.Instance.GetWuJiangByID(4).Init_IsBuyed);

		// Answer 11 is the paid case, raising the count from 888 to 8888.
		AndroidPlugins.Instance.billingPointCB("11");
		Assert.Equal(8888, SystemControl.Instance.GetCurrentCoinCount());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABoughtSpecialOfferIsClosedForTheRestOfTheDay()
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6", "press ShowTeJia");
		AndroidPlugins.Instance.billingPointCB("51");
		PlayerSession.Do("press CloseTeJia", "wait 1");
		Assert.False(SystemControl.Instance.UI_GO_TeJia.active);

		// After the paid answer 51 the offer's pack 5 is not requested again, while pack 6 still
		// is.
		string said = Printed("press ShowTeJia", "press BuyGold2_TeJia", "wait 1", "press BuyGold4_TeJia");
		Assert.DoesNotContain("BUYGOLD 5", said);
		Assert.Contains("billingPointUp 2 BUYGOLD 6", said);
		Assert.Equal(8888, SystemControl.Instance.GetCurrentCoinCount());
		Assert.Empty(Engine.Errors);
	}
}
