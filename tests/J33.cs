/*
 * One test for the techpad version of the road trip intro. A touch camera and a techpad collider
 * are set up, and the mouse clicks the middle of the screen. The test expects input to be locked
 * and the bars shown after the click. It then checks two lines at set times, and finally that the
 * loader and the ranger station scenes are loaded and the player released.
 */
using UnityEngine;
using Xunit;

public class J33 : Scene
{
	[Fact]
	public void TappingTheTechpadPlaysTheLinesAndLoadsTheRangerStation()
	{
		Scenes.RegisterAll();
		// The scene loader is registered by name, so that loading it builds an object with
		// managerSceneLoader.
		StandIn.RegisterScene("sceneLoader", () => new GameObject("Loader").AddComponent<managerSceneLoader>());
		StandIn.Build(() =>
		{
			Scenes.BuildBoot();
			Object.FindObjectOfType<AbstractionInitialize>().gameObject.SetActive(false);
			Kit.Add<Camera>(null, "TouchCamera").gameObject.AddComponent<managerTouchScreenCamera>();
			Kit.Add<BoxCollider>(null, "Techpad").transform.position = new Vector3(0, 0, 3);
			GameObject ev = new GameObject("Event");
			ev.AddComponent<EventInteractivePrompt>();
			ev.AddComponent<AbstractionEventCore>();
			ev.AddComponent<Event001bRoadTripIntro>();
		});
		AbstractionGameManager manager = AbstractionGameManager.Instance;
		StandIn.Run(1f);
		// Nothing locks input before the click, so the lock seen after it comes from the tap.
		Assert.False(manager.lockPlayerInput);
		StandIn.SetMousePosition(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		// A mouse down, one frame, then a mouse up: a single tap at the screen centre, where the
		// techpad box stands 3 m along z.
		StandIn.MouseDown(0); StandIn.Step(); StandIn.MouseUp(0);
		Assert.True(manager.lockPlayerInput);
		Assert.True(manager.displayCinematicBars);
		StandIn.Run(2.5f);
		Assert.Equal("I recognize the landscape here. Yeah! We're almost there!", manager.manager_topUI.textBottom.text);
		StandIn.Run(3f);
		Assert.Equal("Cool your jets we're not quite there just yet.", manager.manager_topUI.textBottom.text);
		StandIn.Run(5f);
		// After 10.5 s of the event, the loader scene and then the ranger station are loaded, in
		// that order.
		Assert.Equal(new[] { "sceneLoader", "gameplayRangerStation" }, StandIn.LoadedScenes.ToArray());
		Assert.False(manager.lockPlayerInput);
		Assert.False(manager.displayCinematicBars);
	}
}
