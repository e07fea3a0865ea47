/*
 * Presses Start to pause and again to resume. It checks the paused flag, timeScale 0 then 1, and
 * the pause screen shown then hidden. It also checks that Time.time does not move during 0.5 s of
 * paused running.
 */
using UnityEngine;
using Xunit;

public class J08 : Scene
{
	[Fact]
	public void StartButtonTogglesPause()
	{
		AbstractionGameManager manager = Game();
		GameObject screen = Object.FindObjectOfType<AbstractionPauseMenu>().topPauseScreen;
		screen.SetActive(false);
		Press("Start");
		Assert.True(manager.paused);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(screen.activeSelf);
		float before = Time.time;
		StandIn.Run(0.5f);
		Assert.Equal(before, Time.time);
		Press("Start");
		Assert.False(manager.paused);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(screen.activeSelf);
	}
}
