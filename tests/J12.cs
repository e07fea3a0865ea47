/*
 * Checks three one-off scripts: the intro scroll moving towards z = 0 and jumping back, the end
 * screen opening one URL on a click, and the anthology linker's unlock code.
 */
using UnityEngine;
using Xunit;

public class J12 : Scene
{
	[Fact]
	public void IntroScrollLoopsAndEndScreenTapOpensItsPage()
	{
		GameObject scroll = null;
		StandIn.Build(() =>
		{
			scroll = new GameObject("Scroll");
			scroll.transform.position = new Vector3(0, 0, 50);
			scroll.AddComponent<managerIntroScrollRepeat>();
			new GameObject("End").AddComponent<SilverFallsHalloweenEnd>();
		});
		StandIn.Run(0.15f);
		Assert.InRange(scroll.transform.position.z, 43f, 45f);
		StandIn.Run(0.15f);
		Assert.InRange(scroll.transform.position.z, 210f, 220f);
		Assert.Empty(StandIn.OpenedURLs);
		StandIn.MouseDown(0);
		StandIn.Step();
		Assert.Single(StandIn.OpenedURLs);
	}

	[Fact]
	public void UnlockCodeShiftsTheFirstLetterBySetAOrB()
	{
		AbstractionAnthologyLinker linker = null;
		StandIn.Build(() => linker = new GameObject("Linker").AddComponent<AbstractionAnthologyLinker>());
		StandIn.Step();
		// Only the first letter counts, upper-cased: c→G and A→E shift forward four, while M→K and
		// y→W shift back two.
		Assert.Equal("G", linker.GetUnlockCode("c"));
		Assert.Equal("K", linker.GetUnlockCode("MXY"));
		Assert.Equal("E", linker.GetUnlockCode("A1"));
		Assert.Equal("W", linker.GetUnlockCode("y"));
	}
}
