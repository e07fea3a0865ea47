/*
 * Tests for moving between rooms through a door event and a teleport point. Boot builds the door 3
 * m ahead with a fade manager, either with a prompt or on contact. It can instead deactivate the
 * door and place a teleport point at the same spot. A door opening or a teleport records the next
 * room and spawn point and stores the player's health. It then loads a loader scene. A locked door
 * shows its message, plays its sound and frees the player.
 */
using UnityEngine;
using Xunit;

public class J37 : Scene
{
	AbstractionGameManager manager;
	EventDoorTeleport door;

	void Boot(bool prompt, bool point = false)
	{
		manager = Room(() =>
		{
			Scenes.FadeManager();
			GameObject go = new GameObject("MotelDoor");
			go.transform.position = new Vector3(0, 1, 3f);
			go.tag = prompt ? "EventPrompt" : "Untagged";
			go.AddComponent<BoxCollider>().isTrigger = true;
			go.AddComponent<EventInteractivePrompt>().interactionTitle = "Enter";
			go.AddComponent<AbstractionEventCore>();
			door = go.AddComponent<EventDoorTeleport>();
			if (prompt) door.eventPrompt = go.GetComponent<EventInteractivePrompt>();
			door.dialogueText = "It's locked.";
			door.nextRoomName = "gameplayInteriorMotelRoom1";
			door.nextSpawnPointID = 2;
			door.doorLockedSound = Kit.Add<AudioSource>(go, "Locked");
			door.doorLockedSound.clip = new AudioClip();
			// Without the teleport option, setup ends here and only the door is active.
			if (!point) return;
			go.SetActive(false);
			AbstractionTeleportPoint teleport = Kit.Add<AbstractionTeleportPoint>(null, "Teleport");
			teleport.tag = "Teleport";
			teleport.transform.position = go.transform.position;
			teleport.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			teleport.nextRoomName = "gameplayInteriorMotelRoom1";
			teleport.nextSpawnPointID = 2;
		});
		StandIn.Run(0.2f);
		Walk(0.5f, 0.1f);
	}


	/// <summary>
	/// The health of 70 set on the actor must show up in the stored character data for the player's
	/// stats ID, so the move writes it back before loading. The scene argument names the loader
	/// scene expected first.
	/// </summary>
	void AssertLoaded(string scene)
	{
		Assert.Equal("gameplayInteriorMotelRoom1", manager.nextRoomToLoad);
		Assert.Equal(2, manager.spawnPointID);
		Assert.Equal(70, manager.storyGameCharacterData[manager.playerActor.characterDatabaseStatsID].currentHealth);
		Assert.Equal(scene, StandIn.LoadedScenes[0]);
	}

	[Fact]
	public void DoorTeleportOnAFadesSavesAndLoadsTheNextRoom()
	{
		Boot(true);
		Assert.Equal("Enter", manager.manager_topUI.textInteraction.text);
		manager.playerActor.currentHealth = 70;
		Press("A");
		StandIn.Run(1f);
		// One second in, the fade is more than half opaque and nothing has loaded; by 2.2 s the
		// loader scene is loaded.
		Assert.True(Object.FindObjectOfType<AbstractionFadeTransitionManager>().fadeGroup.alpha > 0.5f);
		Assert.Empty(StandIn.LoadedScenes);
		StandIn.Run(1.2f);
		AssertLoaded("loadNextScene");
	}

	[Fact]
	public void DoorTeleportWithoutItsKeyShowsTheLockedMessageAndFreesThePlayer()
	{
		Boot(true);
		// The room is built with nothing carried, so a door that needs item 2 stays locked.
		door.requiredKeyItem = AbstractionCore.Instance.databaseItems[2];
		Press("A");
		StandIn.Run(0.3f);
		Assert.Equal("It's locked.", manager.manager_topUI.textBottom.text);
		Assert.True(door.doorLockedSound.isPlaying);
		StandIn.Run(5f);
		Assert.Empty(StandIn.LoadedScenes);
		Assert.False(manager.playerController.inputLock);
		Assert.False(manager.playerActor.hasEventActivated);
		// After 5 s, nothing has loaded, control is returned, and both the bottom text and the
		// bars are off.
		Assert.False(manager.manager_topUI.textBottom.enabled || manager.displayCinematicBars);
	}

	[Fact]
	public void DoorTeleportWithItsKeyTakesItAndSetsItsSwitch()
	{
		Boot(true);
		DatabaseAbstractionInventoryItem key = door.requiredKeyItem = AbstractionCore.Instance.databaseItems[2];
		door.removeKeyFromInventory = true;
		door.openedSwitchName = "ZChouseBlackedOut";
		// Puts one key in inventory slot 3; after opening, the stored copy of that slot reads 0
		// because the key was removed.
		manager.playerActor.itemInInventoryID[3] = 2;
		manager.playerActor.itemInInventoryQuantity[3] = 1;
		manager.playerActor.currentHealth = 70;
		Press("A");
		StandIn.Run(2.2f);
		Assert.True(manager.GetSwitchStatusByName("ZChouseBlackedOut"));
		Assert.Equal(0, manager.storyGameCharacterData[manager.playerActor.characterDatabaseStatsID].itemInInventoryID[3]);
		AssertLoaded("loadNextScene");
	}

	[Fact]
	public void WalkingIntoAContactDoorLoadsTheNextRoom()
	{
		Boot(false);
		manager.playerActor.currentHealth = 70;
		Walk(0.5f, 0.1f);
		StandIn.Run(2.2f);
		AssertLoaded("loadNextScene");
	}

	[Fact]
	public void WalkingIntoATeleportPointLoadsTheNextRoom()
	{
		Boot(false, true);
		manager.playerActor.currentHealth = 70;
		Walk(0.5f, 0.1f);
		// The teleport point locks input as soon as the player enters it, before anything loads.
		Assert.True(manager.playerController.inputLock);
		StandIn.Run(2.2f);
		AssertLoaded("loadNextSceneEmpty");
	}
}
