/*
 * Checks startup: after six seconds the main menu level is loaded with the cover music playing,
 * and a tap during the first logo's fade-in keeps the logos up for a while before they are
 * removed.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStartReachesTheMainMenuWithTheCoverMusic()
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6");

		Assert.Equal("main_mapOpt", Engine.LoadedLevel);
		Assert.Equal(GameState.Menu, SystemControl.Instance.CurrentState);
		Assert.Empty(Engine.Errors);
		AudioSource music = System.Array.Find(MusicManager.Instance.GetComponentsInChildren<AudioSource>(), a => a.gameObject.name == "MainMusic");
		Assert.True(music.isPlaying);
		Assert.Equal("Background_Cover", music.clip.name);
	}

	[Fact]
	public void ATapWhileTheFirstLogoFadesInShowsTheLogosSixSecondsBeforeTheyFadeOut()
	{
		PlayerSession.Start();
		GameObject logo = null;
		// Polls in 0.04 second steps, at most 300 times (12 seconds), until Logo1 exists and its
		// tint alpha is no longer zero.
		for (int i = 0; i < 300 && (logo == null || logo.renderer.material.GetColor("_TintColor").a == 0); i++)
		{
			PlayerSession.Do("wait 0.04");
			logo = GameObject.Find("Logo1");
		}
		PlayerSession.Do("touch 10 10", "wait 4");
		Assert.NotNull(GameObject.Find("LogoingManager"));
		PlayerSession.Do("wait 4");
		Assert.Null(GameObject.Find("LogoingManager"));
		Assert.Empty(Engine.Errors);
	}
}
