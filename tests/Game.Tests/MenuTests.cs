/*
 * Walks the main menu through commands. The help and about panels open and close, and Escape on
 * the menu asks before leaving. In a battle, Home and Escape toggle pause. Escape on the big map
 * returns to the menu with the cover music, and ExitGame requests quit.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheMenuShowsHelpAndAboutAndTheBackKeyClosesPausesGoesBackAndAsksBeforeLeaving()
	{
		PlayerSession.Start();
		PlayerSession.Do("wait 6");
		SystemControl sc = SystemControl.Instance;
		PlayerSession.Do("press ShowHelp");
		Assert.True(sc.UI_Go_Help.active);
		PlayerSession.Do("key Escape");
		Assert.False(sc.UI_Go_Help.active);
		PlayerSession.Do("press ShowAbout");
		Assert.True(sc.UI_Go_About.active);
		// With About already closed, Escape on the bare menu opens the exit question.
		PlayerSession.Do("press CloseAbout", "press MoreGame", "key Escape");
		Assert.False(sc.UI_Go_About.active);
		Assert.True(sc.UI_Go_QueryExit.active);
		PlayerSession.Do("press NoExitGame", "wait 1");
		Assert.False(sc.UI_Go_QueryExit.active);
		Assert.Empty(Engine.Errors);

		// Home and the back key in a battle, entered by the big map's steps.
		PlayerSession.Do("press LoadBigMap", "tap Castle1", "press OAControl_GoNext", "press OAControl_GoNext",
			"touch 80 80", "touch 240 80", "press OAControl_StartGame", "touch 160 240",
			"wait 1", "touch 160 240", "touch 160 240", "touch 160 240", "touch 160 240");
		// The touches at 80 80 and 240 80 pick the two own castles, and the ones at 160 240 clear
		// the start tip and the tutorial notes.
		Assert.Equal("Background_Game", Music().clip.name);
		PlayerSession.Do("key Home");
		Assert.Equal(GameState.Pause, sc.CurrentState);
		PlayerSession.Do("key Escape");
		Assert.Equal(GameState.Game, sc.CurrentState);
		// A second Escape pauses again, so the back key toggles between Game and Pause.
		PlayerSession.Do("key Escape");
		Assert.Equal(GameState.Pause, sc.CurrentState);

		// Loading the big map from pause ends the battle, and Escape there goes back to the menu.
		PlayerSession.Do("press LoadBigMap", "key Escape");
		Assert.Equal(GameState.Menu, sc.CurrentState);
		Assert.True(sc.UI_GO_MainMenu.active);
		Assert.Equal("Background_Cover", Music().clip.name);
		Assert.True(Music().isPlaying);
		PlayerSession.Do("key Escape", "press ExitGame");
		Assert.True(Engine.QuitRequested);
	}

	static AudioSource Music()
	{
		// Find returns null when no child is named MainMusic, and the callers would then fail on
		// .clip.
		return System.Array.Find(MusicManager.Instance.GetComponentsInChildren<AudioSource>(), a => a.gameObject.name == "MainMusic");
	}
}
