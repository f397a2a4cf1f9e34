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
}
