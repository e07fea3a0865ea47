/*
 * Checks the loading chain. The empty scene hands over to loadNextScene and then the stored room,
 * a loader without async loading waits about a second, and LoadNextLevel passes through the
 * sceneLoader scene.
 */
using UnityEngine;
using Xunit;

public class J05 : Scene
{
	[Fact]
	public void LoadersGoThroughTheEmptySceneToTheStoredRoom()
	{
		AbstractionGameManager manager = Game();
		manager.nextRoomToLoad = "gameplayInteriorMotelRoom1";
		StandIn.LoadScene("loadNextSceneEmpty");
		StandIn.Run(0.2f);
		// All three loads fit within 0.2 s of frames.
		Assert.Equal(new[] { "loadNextSceneEmpty", "loadNextScene", "gameplayInteriorMotelRoom1" }, StandIn.LoadedScenes);
		Assert.NotNull(Object.FindObjectOfType<AbstractionRoomManager>());
	}

	[Fact]
	public void WithoutAsyncLoadingTheRoomLoadsAfterOneSecond()
	{
		AbstractionGameManager manager = Game();
		manager.nextRoomToLoad = "gameplayRangerStation";
		StandIn.Build(() => Kit.Fill(new GameObject("SceneLoader").AddComponent<AbstractionSceneLoader>()).allowAsyncLoading = false);
		// Nothing at 0.9 s and the room by 1.1 s brackets the one-second wait.
		StandIn.Run(0.9f);
		Assert.Empty(StandIn.LoadedScenes);
		StandIn.Run(0.2f);
		Assert.Equal(new[] { "gameplayRangerStation" }, StandIn.LoadedScenes);
	}

	[Fact]
	public void LoadNextLevelGoesThroughTheSceneLoader()
	{
		AbstractionGameManager manager = Game();
		manager.LoadNextLevel("gameplayTrailheadStart");
		StandIn.Run(0.1f);
		Assert.Equal(new[] { "sceneLoader", "gameplayTrailheadStart" }, StandIn.LoadedScenes);
	}
}
