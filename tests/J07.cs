/*
 * Checks the switch tables of the game manager and of managerGameData. A name maps to an index,
 * and set and get go through that index. An unknown name gives an index past the table, and a
 * switch set before a level load is still set after it.
 */
using UnityEngine;
using Xunit;

public class J07 : Scene
{
	[Fact]
	public void SwitchSetInOneRoomIsReadInTheNext()
	{
		Scenes.RegisterAll();
		// Registers sceneLoader again, after RegisterAll, as a scene holding only a
		// managerSceneLoader.
		StandIn.RegisterScene("sceneLoader", () => new GameObject("Loader").AddComponent<managerSceneLoader>());
		StandIn.Build(() => { Scenes.BuildBoot(); Object.FindObjectOfType<AbstractionInitialize>().gameObject.SetActive(false); });
		AbstractionGameManager manager = AbstractionGameManager.Instance;
		manager.SetSwitchStatusByName("register camping", true);
		manager.LoadNextLevel("gameplayRangerStation");
		StandIn.Run(0.1f);
		Assert.Equal(new[] { "sceneLoader", "gameplayRangerStation" }, StandIn.LoadedScenes);
		// The manager from the boot build is the same object after the load, so its switch array
		// carried over.
		Assert.Same(manager, AbstractionGameManager.Instance);
		Assert.True(manager.GetSwitchStatusByName("register camping"));
		Assert.False(manager.GetSwitchStatusByName("kevin thanks registration"));
	}

	[Fact]
	public void GameManagerTableHoldsEveryNameTheEventsUse()
	{
		StandIn.Build(Scenes.BuildBoot);
		AbstractionGameManager manager = AbstractionGameManager.Instance;
		Assert.Equal(6, manager.GetSwitchIDByName("register camping"));
		foreach (string name in new[] { "intro talk to kevin", "ZCNotDefeated", "startZeroChapterDialogue", "ZCtalkedAboutBud", "get gear" })
		{
			manager.SetSwitchStatusByName(name, true);
			Assert.True(manager.GetSwitchStatusByName(name));
			manager.SetSwitchStatusByName(name, false);
			Assert.False(manager.GetSwitchStatusByName(name));
		}
		// An unknown name is not found: its ID is past the table and setting it changes nothing.
		Assert.Equal(200, manager.GetSwitchIDByName("no such switch"));
		manager.SetSwitchStatusByName("no such switch", true);
		Assert.False(manager.GetSwitchStatusByName("no such switch"));
		// A sum of 0 shows that every switch set above was cleared again and that the unknown name
		// wrote to no slot.
		Assert.Equal(0, System.Linq.Enumerable.Sum(manager.gameSwitchCondition));
	}

	[Fact]
	public void OldGameDataTableFindsItsNames()
	{
		// One placed in a scene is the one Instance hands out.
		managerGameData data = new GameObject("GameData").AddComponent<managerGameData>();
		Assert.Same(data, managerGameData.Instance);
		Assert.Equal(2, data.GetSwitchIDByName("intro talk to kevin"));
		data.SetSwitchStatusByName("get gear", true);
		Assert.True(data.GetSwitchStatusByName("get gear"));
		// In this older table the switches are bools, and "get gear" lands at index 13.
		Assert.True(data.gameSwitchCondition[13]);
		Assert.Equal(998, data.GetSwitchIDByName("no such switch"));
		data.SetSwitchStatusByName("no such switch", true);
		Assert.False(data.GetSwitchStatusByName("no such switch"));
	}
}
