/*
 * One test builds the ranger station room with the road trip intro event and runs it in long
 * jumps. It checks the dialogue line at three points in time, along with the input lock, the
 * cinematic bars and the blackout.
 */
using UnityEngine;
using Xunit;

public class J32 : Scene
{
	[Fact]
	public void RoadTripIntroPlaysItsLinesUnderBarsAndThenReleases()
	{
		Scenes.RegisterAll();
		StandIn.Build(() =>
		{
			Scenes.BuildBoot();
			Object.FindObjectOfType<AbstractionInitialize>().gameObject.SetActive(false);
			Scenes.BuildRoom("gameplayRangerStation", 0, Vector3.zero, 0f);
			GameObject intro = new GameObject("Intro");
			intro.AddComponent<EventInteractivePrompt>();
			intro.AddComponent<AbstractionEventCore>();
			intro.AddComponent<Event001RoadTripIntro>();
		});
		AbstractionGameManager manager = AbstractionGameManager.Instance;
		// The top UI object is looked up after building and set on the manager, because the
		// assertions read the bottom text through manager_topUI.
		manager.manager_topUI = Object.FindObjectOfType<AbstractionMainUITop>();
		StandIn.Run(0.5f);
		Assert.Equal("Can you imagine what it's like to lose someone you love like that?", manager.manager_topUI.textBottom.text);
		Assert.True(manager.lockPlayerInput);
		Assert.True(manager.displayCinematicBars);
		StandIn.Run(34.5f);
		Assert.Equal("Look, you woke up Sam.", manager.manager_topUI.textBottom.text);
		Assert.False(manager.manager_topUI.showBlackout);
		StandIn.Run(16f);
		// After 51 s in all, the text is empty and the input, the bars and the event flag are
		// released.
		Assert.Equal(string.Empty, manager.manager_topUI.textBottom.text);
		Assert.False(manager.lockPlayerInput);
		Assert.False(manager.displayCinematicBars);
		Assert.False(manager.playerActor.hasEventActivated);
	}
}
