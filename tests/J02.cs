/*
 * Runs the Halloween splash on its own. The fade group's alpha is still 0 at 18.9 s and between
 * 0.8 and 1 at 19.9 s. The desert title scene is absent at 19.9 s and is the newest scene by 21.1
 * s.
 */
using UnityEngine;
using Xunit;

public class J02 : Scene
{
	[Fact]
	public void SplashFadesAt19SecondsAndLoadsTheTitleAt21()
	{
		Game();
		StandIn.LoadScene("splashHalloween");
		StandIn.Step();
		CanvasGroup fade = Object.FindObjectOfType<AbstractionFadeTransitionManager>().fadeGroup;
		StandIn.Run(18.9f);
		Assert.Equal(0f, fade.alpha);
		StandIn.Run(1f);
		Assert.InRange(fade.alpha, 0.8f, 1f);
		Assert.DoesNotContain("gameplayANDROIDDesert1", StandIn.LoadedScenes);
		StandIn.Run(1.2f);
		Assert.Equal("gameplayANDROIDDesert1", StandIn.LoadedScenes[StandIn.LoadedScenes.Count - 1]);
	}
}
