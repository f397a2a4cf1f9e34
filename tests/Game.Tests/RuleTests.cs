/*
 * Checks rules on battles opened by ScreenTests.Battle: the star for fewer losses, a general's
 * freeze and fire chances, the shop's detail text, and enemy castles dimming during general
 * placement. Tests set fields on live objects directly. They then step frames with Engine.Step
 * until an effect appears, up to 600 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Rules the battle and the shop rest on, each mended from a slip of the first commit.</summary>
public class RuleTests
{
	[Fact]
	public void TheStarForFewerLossesCountsOnlyThisBattlesLosses()
	{
		SystemControl sc = ScreenTests.Battle(1);
		// What an earlier battle left: the player lost many more than the AI.
		ColliderManager.Instance.PlayerBingLiDieCount = 5000;
		PlayerSession.Do("press PauseGame", "press RestartGame");
		// After the restart the AI has lost 200 and the player none.
		ColliderManager.Instance.AIBingLiDieCount += 200;
		ScreenTests.GiveAll(sc.CurrentPlayerShiLi);
		PlayerSession.Do("wait 6");

		Assert.Equal(GameState.Game_Sucess, sc.CurrentState);
		// 50 is reached only if the 5000 from before the restart was dropped.
		Assert.Equal(50, Map.Instance.iYiShaoShengDuo);
	}

	[Fact]
	public void AGeneralsFreezeChanceFreezesTheCastleAttacked()
	{
		// A fixed seed makes the random parts of the battle repeat from run to run.
		UnityEngine.Random.InitState(0);
		ScreenTests.Battle(30);
		Castle own = Map.Instance.Castles[0];
		Castle enemy = Map.Instance.Castles[2];
		// 3000 troops keep the castle from falling before the effect can show.
		enemy.CurrentBingLiCount = 3000;
		WuJiang wj = own.wuJiang;
		wj.CastleFire_Active = false;
		wj.CastleIce_Active = true;
		// Probability 1 makes every hit freeze, with fire turned off so it cannot land instead.
		wj.CastleIce_Probability = 1;
		wj.CastleFire_Probability = 0;
		// Converts both castles to screen points so the drag starts and ends on them.
		Vector3 from = SystemControl.Instance.GameCamera.WorldToScreenPoint(own.transform.position);
		Vector3 to = SystemControl.Instance.GameCamera.WorldToScreenPoint(enemy.transform.position);
		PlayerSession.Do("drag " + (int)from.x + " " + (int)from.y + " " + (int)to.x + " " + (int)to.y);
		for (int i = 0; i < 600 && enemy.attachedEffect != AttachedEffect.Ice; i++)
		{
			Engine.Step(Program.Step);
		}

		Assert.Equal(AttachedEffect.Ice, enemy.attachedEffect);
	}

	[Fact]
	public void AGeneralsFireBurnsItsDamagePerSecondWhateverTheFrameRate()
	{
		UnityEngine.Random.InitState(0);
		ScreenTests.Battle(30);
		Castle neutral = Map.Instance.Castles[1];
		neutral.CurrentBingLiCount = 3000;
		WuJiang wj = Map.Instance.Castles[0].wuJiang;
		wj.CastleFire_Active = true;
		wj.CastleFire_Probability = 1;
		PlayerSession.Do("drag 160 80 80 240");
		for (int i = 0; i < 600 && neutral.attachedEffect != AttachedEffect.Fire; i++)
		{
			Engine.Step(Program.Step);
		}
		// Measures losses over exactly one second of waiting. 99 or 100 means the burn follows
		// elapsed time rather than the frame count.
		int troops = neutral.CurrentBingLiCount;
		PlayerSession.Do("wait 1");

		Assert.InRange(troops - neutral.CurrentBingLiCount, 99, 100);
	}

	[Fact]
	public void TheShopShowsAGeneralsFreezeChanceAndCastleDefence()
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6", "press LoadBigMap", "press OpenStore", "tap ShopWuJiang5");
		string[] lines = UIShop.Instance.ShopItemDetail.GetComponentsInChildren<SpriteText>().Select(t => t.Text).ToArray();

		Assert.Contains("40%概率触发冰冻", lines);
		Assert.Contains("增加城堡防御力：20%", lines);
	}

	[Fact]
	public void EnemyCastlesDimOverFramesWhileTheGeneralsArePlaced()
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6", "press LoadBigMap", "tap Castle1", "press OAControl_GoNext", "press OAControl_GoNext");
		Assert.Equal(GameState.Game_WuJiangSetting, SystemControl.Instance.CurrentState);
		tk2dSprite enemy = Map.Instance.Castles[3].Sprite;

		// Just after placement starts, the red channel is mid-fade; one second later it equals the
		// cover color to three decimals.
		Assert.InRange(enemy.color.r, 0.6f, 0.9f);
		PlayerSession.Do("wait 1");
		Assert.Equal(AppConfig.CastleCoverColor.r, enemy.color.r, 3);
	}
}
