/*
 * Builds a title screen from a camera carrying managerTitleScreen and two box colliders ten units
 * ahead. It checks that a click loads the scene for the object under the pointer and that a miss
 * loads nothing.
 */
using UnityEngine;
using Xunit;

public class J04 : Scene
{
	static Camera TitleScreen()
	{
		Camera camera = null;
		StandIn.Build(() =>
		{
			camera = new GameObject("Main Camera").AddComponent<Camera>();
			camera.tag = "MainCamera";
			camera.gameObject.AddComponent<managerTitleScreen>();
			new GameObject("NewGame").AddComponent<BoxCollider>().transform.position = new Vector3(0, 0, 10);
			new GameObject("File3").AddComponent<BoxCollider>().transform.position = new Vector3(4, 0, 10);
		});
		StandIn.Step();
		return camera;
	}

	static void Click(Vector3 screenPoint)
	{
		StandIn.SetMousePosition(screenPoint);
		StandIn.MouseDown(0);
		StandIn.Step();
		StandIn.MouseUp(0);
		StandIn.Step();
	}

	[Fact]
	public void ClickOnNewGameLoadsTheIntroDrive()
	{
		TitleScreen();
		// The camera sits at the origin facing +z, so the ray through the screen centre meets
		// NewGame at (0, 0, 10).
		Click(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
		Assert.Equal(new[] { "introDriving" }, StandIn.LoadedScenes);
	}

	[Fact]
	public void ClickOnFile3ReloadsTheTitleAndOnNothingDoesNothing()
	{
		Camera camera = TitleScreen();
		Click(new Vector3(10, 10, 0));
		Assert.Empty(StandIn.LoadedScenes);
		Click(camera.WorldToScreenPoint(new Vector3(4, 0, 10)));
		Assert.Equal(new[] { "titlescreen" }, StandIn.LoadedScenes);
	}
}
