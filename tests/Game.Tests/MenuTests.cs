using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void TheMenuOpensHelpAndAboutAndTheBackKeyClosesThemGoesBackAndAsksBeforeLeaving()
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
		PlayerSession.Do("press CloseAbout", "press MoreGame", "press LoadBigMap", "key Escape");
		Assert.False(sc.UI_Go_About.active);
		Assert.Equal(GameState.Menu, sc.CurrentState);
		Assert.True(sc.UI_GO_MainMenu.active);

		PlayerSession.Do("key Escape");
		Assert.True(sc.UI_Go_QueryExit.active);
		PlayerSession.Do("press NoExitGame", "wait 1");
		Assert.False(sc.UI_Go_QueryExit.active);
		PlayerSession.Do("key Escape", "press ExitGame");
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Errors);
	}
}
