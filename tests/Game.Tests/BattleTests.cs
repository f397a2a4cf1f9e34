using System;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>A new game enters the level as the victory screen's "next level" does, and the start tip is tapped away.</summary>
	static Map Enter(int id)
	{
		PlayerSession.Start();
		// Seeding with the level id makes the level's random draws repeat from run to run, which
		// the exact counts asserted in the tests rely on.
		UnityEngine.Random.InitState(id);
		PlayerSession.Do("wait 6");
		SystemControl.Instance.OpenMapDirectByID(id);
		// 160 240 is the middle of the 320 by 480 screen whose bounds the coin test checks.
		PlayerSession.Do("touch 160 240");
		Assert.Equal(GameState.Game, SystemControl.Instance.CurrentState);
		return Map.Instance;
	}

	/// <summary>Runs frames until the condition holds, for at most that many seconds; whether it held.</summary>
	static bool RunUntil(Func<bool> done, float seconds)
	{
		// done is checked before every frame and once more after the loop, so a condition that is
		// already true runs no frame, and one that turns true on the last frame still counts as
		// met.
		for (float t = 0; t < seconds && !done(); t += Program.Step)
		{
			Engine.Step(Program.Step);
		}
		return done();
	}

	[Fact]
	public void CastlesRaiseTroopsEachSecondUpToTheirLimit()
	{
		Map map = Enter(4);
		Castle big = map.Castles[0], small = map.Castles[1], neutral = map.Castles[2], caoCao = map.Castles[3];
		PlayerSession.Do("wait 3");

		// The bounds allow two to four seconds' gain of 60 a second on a start of 1500: three
		// seconds gives 1680, within 1620..1740.
		Assert.InRange(big.CurrentBingLiCount, 1500 + 2 * 60, 1500 + 4 * 60);
		// The neutral castle does not grow; it still holds 200 after the wait.
		Assert.Equal(200, neutral.CurrentBingLiCount);
		// 曹操 raises his castle's troops half as fast again.
		Assert.Equal(90, caoCao.CurrentBingLiSpeed);
		// After 28 seconds in all, 1500 + 28 × 60 = 3180 would pass 3000, so a reading of exactly
		// 3000 shows the cap.
		PlayerSession.Do("wait 25");
		Assert.Equal(3000, big.CurrentBingLiCount);
		Assert.Equal(1000, small.CurrentBingLiCount);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AFormationGoesRoundAnObstacleToItsAimAndTakesIt()
	{
		Map map = Enter(4);
		Castle from = map.Castles[0], aim = map.Castles[2];
		ObstacleGridComponent grid = SystemControl.Instance.GridComponent;
		// The wall stands on the straight way between the two castles.
		Assert.True(grid.IsNodeBlocked(grid.GetPathNodeIndex(map.Occupations[0].transform.position)));

		from.ChuBing(0, aim);
		FangZheng fz = FangZheng.ValidFangZhengs_Player[0];
		Assert.Equal(1000, fz.XiaoBingCount);
		// The check inside the condition runs on every frame, so the formation must never stand on
		// a blocked node on its way to the aim.
		Assert.True(RunUntil(() =>
		{
			Assert.False(grid.IsNodeBlocked(grid.GetPathNodeIndex(fz.transform.position)));
			// The aim counts as taken once it belongs to the same side as the castle that sent the
			// troops.
			return aim.Config == from.Config;
		}, 10));
		// Both sides' losses count toward the star: the castle's 200, and what they cost the spearmen who beat archers.
		Assert.Equal(1 + 200, ColliderManager.Instance.AIBingLiDieCount);
		Assert.Equal(1 + 133, ColliderManager.Instance.PlayerBingLiDieCount);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ADragFromAnOwnCastleToAnEnemyCastleSendsTroopsThatLoseSomeOnTheGrass()
	{
		Map map = Enter(4);
		Castle from = map.Castles[1], aim = map.Castles[3];
		int troops = from.CurrentBingLiCount;
		PlayerSession.Do("drag 240 80 240 400");

		FangZheng fz = FangZheng.ValidFangZhengs_Player.Find(f => f.Castle_Aim == aim);
		Assert.Equal(500, fz.XiaoBingCount);
		// The castle keeps raising troops during the drag's frames, so up to 30 more than troops −
		// 500 may remain.
		Assert.InRange(from.CurrentBingLiCount, troops - 500, troops - 500 + 30);
		// The grass on the way costs the archers a tenth of their troops.
		Assert.True(RunUntil(() => fz.XiaoBingCount == 450, 6));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ADragBackOntoItsOriginSendsNothingAndAClickOnEachCastleSends()
	{
		Enter(4);
		// A finger from castle 1 onto castle 3, then back onto castle 1 and up.
		float[] ys = { 80, 304, 80, 80 };
		for (int i = 0; i < 4; i++)
		{
			// Phases go Began, Moved (onto castle 3), Moved (back to castle 1), Ended, with one
			// frame stepped after each touch.
			Input.SetTouch(new Vector2(80, ys[i]), i == 0 ? TouchPhase.Began : i == 3 ? TouchPhase.Ended : TouchPhase.Moved);
			Engine.Step(Program.Step);
		}
		// A second of frames gives any formation time to appear before the list is checked.
		PlayerSession.Do("wait 1");
		Assert.Empty(FangZheng.ValidFangZhengs_Player);

		// Mouse clicks, each pressed and released within one frame.
		foreach (float y in new float[] { 80, 304 })
		{
			// Both calls come before any frame runs, so the press and the release land in the same
			// frame.
			Input.SetMouse(new Vector3(80, y, 0), true);
			Input.SetMouse(new Vector3(80, y, 0), false);
			PlayerSession.Do("wait 0.5");
		}
		// The click on castle 1 and then the click on castle 3 together send exactly one
		// formation.
		Assert.Single(FangZheng.ValidFangZhengs_Player);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheAIAttacksAndReinforcementsComeWhenTheTimeRunsOut()
	{
		Map map = Enter(3);
		SystemControl sc = SystemControl.Instance;
		// Waits up to 12 seconds for an AI formation aimed at a castle of the player's side.
		Assert.True(RunUntil(() => FangZheng.ValidFangZhengs_AI.Exists(f => f.Castle_Aim.Config == sc.CurrentPlayerShiLi), 12));

		// CurrentTime counts down; the loop waits up to 30 seconds for it to drop below 4.
		Assert.True(RunUntil(() => map.CurrentTime < 4, 30));
		// The player's losses: 700 where an attack was held off, the 900 of the castle the AI took.
		Assert.NotEqual(sc.CurrentPlayerShiLi, map.Castles[1].Config);
		Assert.Equal(1 + 700 + 900, ColliderManager.Instance.PlayerBingLiDieCount);
		Assert.True(sc.UI_Go_YuanBinTip.active);
		// Read before the reinforcements come, so that their formation can be matched against this
		// entry's NearestCastle.
		AIYuanBing yb = map.AIYuanBings[0];
		Assert.True(RunUntil(() => map.IsAIYB, 5));
		// The reinforcements' formation is the newest AI one, so it is the last in the list.
		FangZheng fz = FangZheng.ValidFangZhengs_AI[FangZheng.ValidFangZhengs_AI.Count - 1];
		Assert.Equal(1000, fz.XiaoBingCount);
		Assert.Same(yb.NearestCastle, fz.Castle_Aim);
		// The timer stood below 4 a moment ago; reading 30 now shows that it began again when the
		// reinforcements came.
		Assert.Equal(30, (int)map.CurrentTime);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACoinTappedGivesGold()
	{
		Enter(4);
		SystemControl sc = SystemControl.Instance;
		Coin coin = null;
		Assert.True(RunUntil(() =>
		{
			UnityEngine.Object[] found = UnityEngine.Object.FindObjectsOfType(typeof(Coin));
			coin = found.Length > 0 ? (Coin)found[0] : null;
			// Only a coin in the Normal state is tapped; one found in any other state keeps the
			// loop going.
			return coin != null && coin.CurrentState == CoinState.Normal;
		}, 8));
		// Coins fall anywhere in x -0.3..0.3, z -0.5..0.5: that area's corners are on the screen, so every coin is.
		foreach (Vector3 at in new Vector3[] { new Vector3(-0.3f, 0, -0.5f), new Vector3(0.3f, 0, 0.5f) })
		{
			Vector3 corner = sc.GameCamera.WorldToScreenPoint(at);
			Assert.True(corner.x >= 0 && corner.x <= 320 && corner.y >= 0 && corner.y <= 480);
		}
		Vector3 p = sc.GameCamera.WorldToScreenPoint(coin.transform.position);
		int coins = sc.GetCurrentCoinCount();
		// The coin's screen point is truncated to whole pixels to build the touch command.
		PlayerSession.Do("touch " + (int)p.x + " " + (int)p.y);
		Assert.Equal(coins + 30, sc.GetCurrentCoinCount());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BattleMusicPlaysAndASoundWhenTroopsAreSent()
	{
		Enter(4);
		AudioSource[] sources = MusicManager.Instance.GetComponentsInChildren<AudioSource>();
		// The music source is found by its object's name; the sound is found after the drag, by
		// its clip's name.
		AudioSource music = Array.Find(sources, a => a.gameObject.name == "MainMusic");
		Assert.True(music.isPlaying);
		Assert.Equal("Background_Game", music.clip.name);

		PlayerSession.Do("drag 80 80 80 304");
		AudioSource sound = Array.Find(sources, a => a.clip != null && a.clip.name == "YingXiao_ChuZheng");
		Assert.True(sound.isPlaying);
		// A second after the drag, pausing silences both the sound and the music.
		PlayerSession.Do("wait 1", "press PauseGame");
		Assert.False(sound.isPlaying);
		Assert.False(music.isPlaying);
		Assert.Equal(GameState.Pause, SystemControl.Instance.CurrentState);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheTerrainsMarkDriftsAwayFromTheFormationAndFades()
	{
		Map map = Enter(4);
		map.Castles[1].ChuBing(0, map.Castles[3]);
		FangZheng fz = FangZheng.ValidFangZhengs_Player[0];
		UnityEngine.Object[] marks = null;
		Assert.True(RunUntil(() => (marks = UnityEngine.Object.FindObjectsOfType(typeof(LogicalEffect))).Length > 0, 7));
		LogicalEffect mark = (LogicalEffect)marks[0];

		// The gap is measured along z, the axis the mark drifts on; after 0.7 s it must have grown
		// by more than 0.02.
		float drift = mark.transform.position.z - fz.transform.position.z;
		PlayerSession.Do("wait 0.7");
		Assert.True(mark.transform.position.z - fz.transform.position.z > drift + 0.02f);
		Assert.True(mark.icon.color.a < 1);
		// The mark's object is deactivated within a second more.
		Assert.True(RunUntil(() => !mark.gameObject.active, 1));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>A new game opens a tutorial map of the big map's first castles (their InitMap) by the guided route's own steps.</summary>
	static Map EnterTutorial(int id)
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6");
		SystemControl sc = SystemControl.Instance;
		// The castle is chosen on the big map, then the game map is opened and continued the way
		// the guided route does it.
		UIMapCastle.SelectCastle = UIMap.Instance.GetCastle(id);
		sc.OAControl_OpenGameMap();
		sc.ContinueGame();
		PlayerSession.Do("touch 160 240");
		// Id 1 opens GuideMap1; any other id opens GuideMap2.
		Assert.Same(id == 1 ? sc.GuideMap1 : sc.GuideMap2, Map.Instance);
		return Map.Instance;
	}

	[Fact]
	public void TheFirstTutorialShowsItsNotesATapEachThenTheSwipeUntilTroopsAreSentTwice()
	{
		Map map = EnterTutorial(1);
		SystemControl sc = SystemControl.Instance;
		UIGesture hand = sc.UI_Gesture_Game;
		PlayerSession.Do("wait 1");
		Assert.Equal(GameState.GuideSmallMap, sc.CurrentState);
		Assert.Equal("新手引导", sc.UI_Go_GuideInfo.GetComponent<Guide_TipInfo>().go_title.Text);
		// Four taps pass the notes one at a time, and then the game state returns to Game.
		PlayerSession.Do("touch 160 240", "touch 160 240", "touch 160 240", "touch 160 240");
		Assert.Equal(GameState.Game, sc.CurrentState);
		Assert.True(hand.gameObject.active);
		Assert.Equal("完成一次出兵", hand.Text_Bottom.Text);

		// Drags from the castles at (80, 80) and (240, 80) to the screen centre, a second apart.
		PlayerSession.Do("drag 80 80 160 240", "wait 1", "drag 240 80 160 240");
		// Two castles holding fewer troops than they started with means troops were sent twice.
		Assert.Equal(2, map.Castles.FindAll(c => c.CurrentBingLiCount < c.InitBingLiCount).Count);
		Assert.True(RunUntil(() => !hand.gameObject.active, 3));
		// Four more seconds confirm that the hand stays hidden once it has gone.
		PlayerSession.Do("wait 4");
		Assert.False(hand.gameObject.active);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheSecondTutorialShowsTheEmptyCastleThenTheTroopTypesATapEach()
	{
		Map map = EnterTutorial(2);
		SystemControl sc = SystemControl.Instance;
		Guide_TipInfo info = sc.UI_Go_GuideInfo.GetComponent<Guide_TipInfo>();
		PlayerSession.Do("wait 2");
		Assert.Equal(GameState.GuideSmallMap, sc.CurrentState);
		Assert.Equal("占领空城", info.go_title.Text);
		// The empty castle is lifted over the fog.
		Assert.True(map.Castles[1].transform.position.y > sc.Game_Go_Fog.transform.position.y);

		// A mouse click pressed and released within one frame is a tap too.
		Input.SetMouse(new Vector3(160, 240, 0), true);
		Input.SetMouse(new Vector3(160, 240, 0), false);
		PlayerSession.Do("wait 0.5");
		Assert.Equal("兵种相克", info.go_title.Text);
		// Once the note has moved on, the empty castle is back at height 0.
		Assert.Equal(0, map.Castles[1].transform.position.y);
		PlayerSession.Do("touch 160 240");
		Assert.Equal(GameState.Game, sc.CurrentState);
		Assert.False(sc.UI_Go_GuideInfo.active);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ThePoolHandsOutCopiesAndTakesThemBack()
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6");
		SystemControl sc = SystemControl.Instance;
		MyPool pool = MyPool.GetInstance();
		// The boot leaves two formations ready.
		Assert.Equal(2, pool.CheckPoolObjCount(SystemControl.ConstFangZheng));

		GameObject a = sc.GetGO_Effect(), b = sc.GetGO_Effect();
		Assert.NotSame(a, b);
		Assert.True(a.active && b.active && a.GetComponent<Anim>() != null);
		// Freeing a copy deactivates it, and the next request hands the same object out again,
		// active.
		pool.FreeGameObject(a);
		Assert.False(a.active);
		Assert.Same(a, sc.GetGO_Effect());
		Assert.True(a.active);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ThePoolHandsOutAnInactiveCopyWhereAsked()
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6");
		GameObject c = MyPool.GetInstance().GetGameObjectInactive(SystemControl.ConstEffect, SystemControl.Instance.Prefab_Effect, new Vector3(1, 2, 3), new Vector3(0, 90, 0));
		Assert.False(c.active);
		// Stub Vector3 equality holds within 1E-05, so small float error in placing the copy still
		// passes.
		Assert.Equal(new Vector3(1, 2, 3), c.transform.position);
		// The angle is compared rounded to three decimals, which absorbs float error from the
		// rotation math.
		Assert.Equal(90, c.transform.eulerAngles.y, 3);
	}
}
