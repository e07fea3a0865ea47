/*
 * Boots the registered game from the Boot scene and, after two frames, checks three things: the
 * manager's music player is playing the clip the initializer held, Boot and the Halloween splash
 * are the loaded scenes, and the splash is present.
 */
using UnityEngine;
using Xunit;

public class J01 : Scene
{
	[Fact]
	public void BootPlaysItsMusicAndLoadsTheSplash()
	{
		Scenes.RegisterAll();
		StandIn.LoadScene(Scenes.Boot);
		StandIn.Step();
		AudioClip music = Object.FindObjectOfType<AbstractionInitialize>().music;
		StandIn.Step();
		AbstractionGameManager manager = AbstractionGameManager.Instance;
		Assert.Same(music, manager.musicPlayer.clip);
		Assert.True(manager.musicPlayer.isPlaying);
		Assert.Equal(new[] { Scenes.Boot, "splashHalloween" }, StandIn.LoadedScenes);
		Assert.NotNull(Object.FindObjectOfType<SilverFallsSplash>());
	}
}
