/*
 * Battle starts a new run, loads the big map, opens a level by id directly and touches once to
 * start it. Owned and GiveAll read and set castle ownership by ShiLiConfig reference, so tests can
 * skip the fighting and let the game judge the result on later frames. The tests cover items
 * bought with coins, a win with its saved unlock, a loss and restart, the ending after level 30,
 * pause and the camera fit.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The battle's screens through the Player: the items (job 11), the end of a battle (12), pause (13); the screen fit (18).</summary>
public class ScreenTests
{
	/// <summary>A new game on the big map: level id entered as the result screen's tiles enter it, started with a touch.</summary>
	internal static SystemControl Battle(int id, string save = null)
	{
		// A null save gets a new temporary folder; passing a folder lets a test start again on the
		// same save.
		PlayerSession.Start(save ?? Directory.CreateTempSubdirectory().FullName);
		PlayerSession.Do("wait 6", "press LoadBigMap");
		// Opening by id skips the big map's guided steps.
		SystemControl.Instance.OpenMapDirectByID(id);
		// The touch dismisses the start tip, after which the state must be Game.
		PlayerSession.Do("touch 10 10");
		Assert.Equal(GameState.Game, SystemControl.Instance.CurrentState);
		return SystemControl.Instance;
	}

	static Castle[] Owned(ShiLiConfig owner)
	{
		return Map.Instance.Castles.Where(c => c.Config == owner).ToArray();
	}

	/// <summary>Every castle goes to that side, as the fighting would leave them.</summary>
	internal static void GiveAll(ShiLiConfig owner)
	{
		foreach (Castle c in Map.Instance.Castles)
		{
			// Only the owner changes; troops and effects stay as they were.
			c.Config = owner;
		}
	}

	[Fact]
	public void ItemsBoughtWithCoinsAddTroopsAndFreezeAndShortCoinsOpenThePaymentSheet()
	{
		SystemControl sc = Battle(1);
		// Adds the difference, which may be negative, so the coin count is exactly 1500.
		sc.AddCoinCount(1500 - sc.GetCurrentCoinCount());
		Castle[] own = Owned(sc.CurrentPlayerShiLi);
		int[] before = own.Select(c => c.CurrentBingLiCount).ToArray();
		PlayerSession.Do("tap ItemBingLi");
		for (int i = 0; i < own.Length; i++)
		{
			// Each own castle must gain at least 500 troops, with up to 60 of slack.
			Assert.InRange(own[i].CurrentBingLiCount - before[i], 500, 560);
		}
		// The troop item cost 500: 1500 becomes 1000.
		Assert.Equal(1000, sc.GetCurrentCoinCount());

		PlayerSession.Do("tap ItemBingDong");
		// The freeze must reach every castle held by castle 3's owner.
		Assert.All(Owned(Map.Instance.Castles[3].Config), c => Assert.Equal(AttachedEffect.Ice, c.attachedEffect));
		Assert.Equal(500, sc.GetCurrentCoinCount());

		// The troops now cost twice as much: the game pauses and offers gold.
		PlayerSession.Do("tap ItemBingLi");
		Assert.Equal(GameState.Pause, sc.CurrentState);
		Assert.True(sc.UI_GO_ShopJiFei.active);
		// Nothing was bought, so the coins stay at 500.
		Assert.Equal(500, sc.GetCurrentCoinCount());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AWonLevelShowsTheResultWithTheBonusAndUnlocksTheNextLevelForGood()
	{
		string save = Directory.CreateTempSubdirectory().FullName;
		SystemControl sc = Battle(1, save);
		int coins = sc.GetCurrentCoinCount();
		GiveAll(sc.CurrentPlayerShiLi);
		PlayerSession.Do("wait 6");

		Assert.Equal(GameState.Game_Sucess, sc.CurrentState);
		Assert.True(sc.UI_Go_GameSucess.active);
		Assert.Equal(3, Map.Instance.iStar);
		// Coins grow by exactly iTongJi, and the result panel's digits must show the same number.
		Assert.Equal(coins + Map.Instance.iTongJi, sc.GetCurrentCoinCount());
		Assert.Equal(Map.Instance.iTongJi.ToString(), Digits(sc.UI_Go_GameSucess.GetComponent<GameSucessTongJi>().NS_Huodejingbi));
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(fireworkControl)));
		// The next level is unlocked at once, and the restart below checks that this was saved.
		Assert.False(UIMap.Instance.GetCastle(2).InitIsLock);
		PlayerSession.Do("tap NextCastle");
		Assert.Equal(2, Map.Instance.ID);
		Assert.Equal(GameState.GameStartTip, sc.CurrentState);
		Assert.Empty(Engine.Errors);

		PlayerSession.Start(save);
		PlayerSession.Do("wait 6");
		Assert.False(CommonDataMgr.GetInstance().GetUIMapCastleInfo(2).InitIsLock);
		Assert.Equal(3, CommonDataMgr.GetInstance().GetUIMapCastleInfo(1).Stars);
	}

	[Fact]
	public void TheScreenFitShowsTheDesignWidthOnATallerScreen()
	{
		PlayerSession.Start();
		// 360 by 640 is taller than the 320 by 480 design. Its aspect is 0.5625 against 0.667, so
		// the design's 0.75 times 0.667 gives 0.5. To keep that, CameraFit must raise the size to
		// about 0.889.
		Screen.width = 360;
		Screen.height = 640;
		Camera camera = new GameObject("UICamera").AddComponent<Camera>();
		camera.orthographicSize = 0.75f;
		camera.gameObject.AddComponent<CameraFit>();
		// As 320 x 480 shows the UI camera: 0.5 either side of the middle.
		Assert.Equal(0.5f, camera.orthographicSize * camera.aspect, 3);
	}

	static string Digits(NumberShow n)
	{
		// Joins the glyph values the number display shows, in display order.
		return string.Concat(n.CurrentNumbers.Select(d => d.GetComponent<Glyph>().Value));
	}

	[Fact]
	public void ALostLevelShowsTheFailScreenAndRestartBringsTheMapBack()
	{
		SystemControl sc = Battle(1);
		// Castle 3's owner is taken as the enemy side.
		ShiLiConfig enemy = Map.Instance.Castles[3].Config;
		GiveAll(enemy);
		PlayerSession.Do("wait 2");
		Assert.Equal(GameState.Game_Fail, sc.CurrentState);
		Assert.True(sc.UI_Go_GameFail.active);

		PlayerSession.Do("press RestartGame");
		Assert.Equal(GameState.Game, sc.CurrentState);
		Assert.False(sc.UI_Go_GameFail.active);
		// Restart restores the opening ownership: two castles for the player and one for the
		// enemy.
		Assert.Equal(2, Owned(sc.CurrentPlayerShiLi).Length);
		Assert.Single(Owned(enemy));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AfterTheLastLevelTheEndingPlaysThenTheResult()
	{
		// Level 30 is the one whose win plays the ending.
		SystemControl sc = Battle(30);
		GiveAll(sc.CurrentPlayerShiLi);
		PlayerSession.Do("wait 3");
		Assert.Equal(GameState.Game_WholeSucess, sc.CurrentState);
		Assert.True(sc.UI_GO_JuBen_End.active);

		// The touch after eight seconds ends the ending early, and two seconds later the result
		// screen is up.
		PlayerSession.Do("wait 8", "touch 10 10", "wait 2");
		Assert.False(sc.UI_GO_JuBen_End.active);
		Assert.Equal(GameState.Game_Sucess, sc.CurrentState);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheEndingEndsByItselfAndItsLastPieceFadesInAgainWhenTheLastLevelIsWonAgain()
	{
		SystemControl sc = Battle(30);
		GiveAll(sc.CurrentPlayerShiLi);
		// Without a touch, the ending closes by itself within 16 seconds.
		PlayerSession.Do("wait 16");
		Assert.Equal(GameState.Game_Sucess, sc.CurrentState);
		Assert.False(sc.UI_GO_JuBen_End.active);

		PlayerSession.Do("press LoadBigMap");
		sc.OpenMapDirectByID(30);
		PlayerSession.Do("touch 10 10");
		GiveAll(sc.CurrentPlayerShiLi);
		PlayerSession.Do("wait 3");
		GameObject last = sc.UI_GO_JuBen_End.GetComponent<EndManager>().Gos[2].gameObject;
		// Waits up to 300 steps of 0.04 seconds, 12 seconds in all, for the third piece to show.
		// Its alpha must then be partial, so the piece fades in from zero rather than appearing at
		// full.
		for (int i = 0; i < 300 && last.renderer.material.GetColor("_TintColor").a == 0; i++)
		{
			PlayerSession.Do("wait 0.04");
		}
		Assert.InRange(last.renderer.material.GetColor("_TintColor").a, 0.01f, 0.5f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseStopsTheClockAndTheTroopsResumeGoesOnAndTheBigMapEndsTheBattle()
	{
		SystemControl sc = Battle(1);
		Castle from = Map.Instance.Castles[0];
		Castle to = Map.Instance.Castles[3];
		Vector3 a = sc.GameCamera.WorldToScreenPoint(from.transform.position);
		Vector3 b = sc.GameCamera.WorldToScreenPoint(to.transform.position);
		PlayerSession.Do("drag " + (int)a.x + " " + (int)a.y + " " + (int)b.x + " " + (int)b.y, "press PauseGame");
		Assert.Equal(GameState.Pause, sc.CurrentState);
		// The formation the drag sent out, which should stand still while paused.
		FangZheng marching = FangZheng.ValidFangZhengs_Player[0];
		Vector3 at = marching.transform.position;
		float time = Map.Instance.CurrentTime;
		PlayerSession.Do("wait 2");
		Assert.Equal(at, marching.transform.position);
		Assert.Equal(time, Map.Instance.CurrentTime);

		PlayerSession.Do("press ContinueGame", "wait 1");
		Assert.Equal(GameState.Game, sc.CurrentState);
		Assert.NotEqual(at, marching.transform.position);
		// The clock counts down, so it must be lower once play resumes.
		Assert.True(Map.Instance.CurrentTime < time);

		PlayerSession.Do("press PauseGame", "press LoadBigMap");
		Assert.Equal(GameState.BigMap, sc.CurrentState);
		Assert.True(sc.UI_Go_BigMap.active);
		// Leaving for the big map clears Map.Instance.
		Assert.Null(Map.Instance);
		Assert.Empty(Engine.Errors);
	}
}
