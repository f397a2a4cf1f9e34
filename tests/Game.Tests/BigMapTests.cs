/*
 * Drives the game through typed commands to check the big map. Dragging pans it. Tapping castles
 * opens or withholds the level detail. Sortie choices survive a new run on the same save folder.
 * The guide's Next button pulses, and the guided first-castle steps lead into general placement.
 * Every test starts with PlayerSession.Start, which resets static state, and waits six seconds
 * before pressing LoadBigMap. The tests then read state from SystemControl.Instance and other
 * singletons.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BigMapTests
{
	[Fact]
	public void TheBigMapDragsAndATappedCastleShowsItsLevel()
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6");
		SystemControl sc = SystemControl.Instance;
		PlayerSession.Do("press LoadBigMap");
		Assert.Equal(GameState.BigMap, sc.CurrentState);
		Vector3 at = sc.UI_Go_BigMap.transform.position;
		PlayerSession.Do("drag 200 100 100 300");
		Vector3 moved = sc.UI_Go_BigMap.transform.position;
		// The drag runs x 200 to 100 and y 100 to 300, so a map that follows the finger ends with
		// lower x and higher y.
		Assert.True(moved.x < at.x && moved.y > at.y);

		PlayerSession.Do("tap Castle2");
		// In a new save the second castle is still locked, so tapping it must leave the detail
		// panel hidden.
		Assert.False(sc.UI_Go_BigMapGuangKaDetail.active);
		PlayerSession.Do("tap Castle1");
		UIBigMapGuanKaInfo info = sc.UI_Go_BigMapGuangKaDetail.GetComponent<UIBigMapGuanKaInfo>();
		Assert.True(info.gameObject.active);
		Assert.Equal("新野", info.UICastleTitle.Text);
		Assert.Equal("第一章", info.Level.Text);
		PlayerSession.Do("press CloseBigMapGuangKaiInfo");
		Assert.False(info.gameObject.active);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GeneralsMovedInAndOutOfTheSortieSlotsStayThereInANewRun()
	{
		// The same folder is passed to both Start calls, so the second run reads what the first
		// one saved.
		string save = Directory.CreateTempSubdirectory().FullName;
		PlayerSession.Start(save);
		PlayerSession.Do("wait 6", "press LoadBigMap", "press OpenBigMapWuJiangXuanZhe", "tap 赵云", "tap 出征关羽", "press CloseBigMapWuJiangXuanZhe");
		// After the two taps the sortie holds general IDs 2 and 3, in the order the manager
		// returns them.
		Assert.Equal(new int[] { 2, 3 }, Sortie());

		PlayerSession.Start(save);
		PlayerSession.Do("wait 6", "press LoadBigMap", "press OpenBigMapWuJiangXuanZhe");
		Assert.Equal(new int[] { 2, 3 }, Sortie());
		Assert.NotNull(Scenes.ButtonOn("出征赵云"));
		Assert.Null(Scenes.ButtonOn("出征关羽"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheGuidesNextButtonBreathesSlowingToTurnBeforeItsEnds()
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6", "press LoadBigMap", "tap Castle1");
		Transform next = SystemControl.Instance.oaControl.GO_NextButton.transform;
		// Both bounds start at the resting scale of 1, so each one moves only when the button
		// grows or shrinks past it.
		float min = 1, max = 1;
		// 120 steps of 0.04 seconds sample 4.8 seconds of the pulse.
		for (int i = 0; i < 120; i++)
		{
			PlayerSession.Do("wait 0.04");
			min = Mathf.Min(min, next.localScale.x);
			max = Mathf.Max(max, next.localScale.x);
		}
		// Set to 0.9 to 1.1 times its size, it slows in the last fifth toward either end and turns when it stops.
		Assert.InRange(max, 1.04f, 1.08f);
		Assert.InRange(min, 0.92f, 0.96f);
	}

	static int[] Sortie()
	{
		return WuJiangManager.Instance.GetCurrentChuZhengWuJiang().Select(w => w.ID).ToArray();
	}

	[Fact]
	public void TheBigMapGuideStepsOnTheFirstCastleTheNextButtonAndTheSortieSlots()
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6");
		SystemControl sc = SystemControl.Instance;
		PlayerSession.Do("press LoadBigMap", "tap Castle1", "wait 1");
		Assert.Equal(GameState.GuideGuanKa, sc.CurrentState);
		Assert.Equal("点击下一步", sc.UI_Gesture.Text_Middle.Text);

		// The guide keeps Previous off, then Next while the sortie slots are empty, then Start until both own castles are picked.
		PlayerSession.Do("press OAControl_GoNext", "press OAControl_GoPrevious");
		Assert.True(sc.UI_Go_WuJiangXuanZhe.active);
		// Emptying both sortie slots makes the guide hold at the general picker, with its bottom
		// prompt, instead of moving on.
		PlayerSession.Do("tap 出征关羽", "tap 出征张飞", "wait 1", "press OAControl_GoNext");
		Assert.Equal("选择出征武将", sc.UI_Gesture.Text_Bottom.Text);
		Assert.True(sc.UI_Go_WuJiangXuanZhe.active);
		PlayerSession.Do("tap 关羽", "wait 1");
		Assert.Equal("点击下一步", sc.UI_Gesture.Text_Middle.Text);
		// Start Game loads the guide's own map as Map.Instance, and the state moves to general
		// placement.
		PlayerSession.Do("press OAControl_GoNext", "wait 1", "press OAControl_StartGame");
		Assert.Same(sc.GuideMap1, Map.Instance);
		Assert.Equal("选择玩家城堡1", sc.UI_Gesture.Text_Bottom.Text);
		Assert.Equal(GameState.Game_WuJiangSetting, sc.CurrentState);
		Assert.Empty(Engine.Errors);
	}
}
