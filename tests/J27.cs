using UnityEngine;
using Xunit;

public class J27 : Scene
{
	AbstractionGameManager manager;
	EventDoor door;
	GameObject behind;

	void Boot(bool locked)
	{
		// Scenes are registered before the boot scene is built.
		Scenes.RegisterAll();
		StandIn.Build(() =>
		{
			Scenes.BuildBoot();
			Object.FindObjectOfType<AbstractionInitialize>().gameObject.SetActive(false);
			Scenes.BuildRoom("gameplayRangerStation", 0, Vector3.zero, 0f);
			GameObject go = new GameObject("Door");
			go.transform.position = new Vector3(0, 1, 3f);
			go.tag = "EventPrompt";
			go.AddComponent<BoxCollider>().isTrigger = true;
			EventInteractivePrompt prompt = go.AddComponent<EventInteractivePrompt>();
			prompt.interactionTitle = "Open";
			go.AddComponent<AbstractionEventCore>();
			door = go.AddComponent<EventDoor>();
			door.eventPrompt = prompt;
			door.dialogueText = "It's locked.";
			// Item 2 is the key; the key test puts ID 2 in inventory slot 3.
			door.requiredKeyItem = locked ? Object.FindObjectOfType<AbstractionCore>().databaseItems[2] : null;
			// Opening sets this switch; once it is set, the door opens without the key.
			door.openedSwitchName = "ZChouseBlackedOut";
			door.openableDoor = Kit.Add<AbstractionOpenableDoor>(go, "Hinge");
			door.openableDoor.doorAnimator = Kit.Add<Animator>(go, "DoorModel");
			door.openableDoor.objectsToActivateBehindDoor = new[] { behind = Kit.Object(null, "Behind") };
			door.doorLockedSound = Kit.Add<AudioSource>(go, "Locked");
			// A clip is given so the locked sound can report isPlaying.
			door.doorLockedSound.clip = new AudioClip();
		});
		manager = AbstractionGameManager.Instance;
		StandIn.Run(0.2f);
		// The player walks up to the door; its check zone finds the prompt.
		manager.controlLayer.ControlStickLeft = new Vector2(0, 1);
		StandIn.Run(0.5f);
		manager.controlLayer.ControlStickLeft = Vector2.zero;
		StandIn.Run(0.2f);
	}


	[Fact]
	public void DoorOpensOnAAndClosesAgain()
	{
		Boot(false);
		Assert.False(behind.activeSelf);
		Assert.Equal("Open", manager.manager_topUI.textInteraction.text);
		Press("A");
		StandIn.Run(1f);
		// doorState 1 is open, 0 closed.
		Assert.Equal(1, door.openableDoor.doorState);
		Assert.Contains("OpenDoor", door.openableDoor.doorAnimator.triggers);
		Assert.True(behind.activeSelf);
		// While open, the prompt offers to close.
		Assert.Equal("Close", door.GetComponent<EventInteractivePrompt>().interactionTitle);
		Assert.False(manager.playerActor.hasEventActivated);
		// The prompt waits out its 6 s delay before it offers the door again.
		StandIn.Run(5.5f);
		Press("A");
		StandIn.Run(1f);
		Assert.Equal(0, door.openableDoor.doorState);
		Assert.False(behind.activeSelf);
	}

	[Fact]
	public void KeyDoorOpensWithItsKeyTakesItAndSetsItsSwitch()
	{
		Boot(true);
		// Set before the press, when the door checks it.
		door.removeKeyFromInventory = true;
		manager.playerActor.itemInInventoryID[3] = 2;
		manager.playerActor.itemInInventoryQuantity[3] = 1;
		Press("A");
		StandIn.Run(1f);
		Assert.Equal(1, door.openableDoor.doorState);
		Assert.False(manager.playerActor.GetItemExistsInInventory(door.requiredKeyItem));
		Assert.True(manager.GetSwitchStatusByName("ZChouseBlackedOut"));
	}

	[Fact]
	public void DoorWithoutItsKeyShowsTheLockedMessageUntilItsSwitchIsSet()
	{
		Boot(true);
		Press("A");
		StandIn.Run(1f);
		Assert.Equal("It's locked.", manager.manager_topUI.textBottom.text);
		Assert.True(door.doorLockedSound.isPlaying);
		Assert.True(manager.displayCinematicBars);
		// The locked message stays under 6 s, then clears and the bars go.
		StandIn.Run(5f);
		Assert.Equal(0, door.openableDoor.doorState);
		Assert.Equal(string.Empty, manager.manager_topUI.textBottom.text);
		Assert.False(manager.displayCinematicBars);
		Assert.False(manager.playerActor.hasEventActivated);
		// Still no key: the switch alone now lets the door open.
		manager.SetSwitchStatusByName("ZChouseBlackedOut", true);
		StandIn.Run(1f);
		Press("A");
		StandIn.Run(1f);
		Assert.Equal(1, door.openableDoor.doorState);
	}
}
