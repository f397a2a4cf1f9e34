using UnityEngine;
using Xunit;

/// <summary>A level played from the start as a player plays it, by typed commands only.</summary>
public class PlayTests
{
	[Fact]
	public void ALevelEnteredFromTheBigMapIsTakenByDragsAndWon()
	{
		PlayerSession.Start();
		UnityEngine.Random.InitState(1);
		PlayerSession.Do("wait 6", "press LoadBigMap", "tap Castle1", "press OAControl_GoNext", "press OAControl_GoNext",
			"touch 80 80", "touch 240 80", "press OAControl_StartGame", "touch 160 240", "wait 1.5",
			// The tutorial's four notes, a tap each.
			"touch 160 240", "touch 160 240", "touch 160 240", "touch 160 240");
		SystemControl sc = SystemControl.Instance;
		Assert.Equal(GameState.Game, sc.CurrentState);
		Castle neutral = Map.Instance.Castles[2];
		Assert.Equal(sc.CurrentNoneShiLi, neutral.Config);

		PlayerSession.Do("drag 80 80 160 240", "wait 1", "drag 240 80 160 240", "wait 6");
		Assert.Equal(sc.CurrentPlayerShiLi, neutral.Config);
		PlayerSession.Do("drag 160 240 160 400", "wait 1", "drag 80 80 160 400", "wait 16");

		Assert.Equal(GameState.Game_Sucess, sc.CurrentState);
		Assert.True(sc.UI_Go_GameSucess.active);
		Assert.False(UIMap.Instance.GetCastle(2).InitIsLock);

		// Each visit of the big map starts the guided steps again.
		PlayerSession.Do("press LoadBigMap", "tap Castle2", "press OAControl_GoNext");
		Assert.Equal(GameState.BigMapWujiangXuanZhe, sc.CurrentState);
		PlayerSession.Do("press OAControl_GoNext");
		Assert.Equal(GameState.Game_WuJiangSetting, sc.CurrentState);
		Assert.Equal(2, Map.Instance.ID);
		PlayerSession.Do("press OAControl_StartGame");
		Assert.Equal(GameState.GameStartTip, sc.CurrentState);
		Assert.Empty(Engine.Errors);
	}
}
