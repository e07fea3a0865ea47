/*
 * Tests the storage box event. Each test builds the item menu rig with bandages in inventory slot
 * 0, then adds a trigger box in front of the player carrying an event core, a storage access event
 * and a prompt. It works the menu by buttons or taps and checks both the actor's inventory and the
 * game manager's box arrays. Story mode stores into the itemBox arrays and EX mode into the
 * itemBoxEX arrays.
 */
using UnityEngine;
using Xunit;

public class J43 : Scene
{
	AbstractionGameManager manager;
	AbstractionMainUIBottom Menu => ItemMenuRig.menu;
	AbstractionControllableActor Actor => ItemMenuRig.actor;

	// Bandages x2 in inventory slot 0; the storage box with its prompt in front of the player.
	void Start(int gameMode, bool withPrompt = true)
	{
		manager = Game();
		ItemMenuRig.Build(manager, gameMode, 1, 2);
		StandIn.Build(() =>
		{
			GameObject box = new GameObject("StorageBox");
			box.transform.position = new Vector3(0, 1, 0.6f);
			box.AddComponent<BoxCollider>().isTrigger = true;
			box.AddComponent<AbstractionEventCore>();
			EventAccessStorage access = box.AddComponent<EventAccessStorage>();
			access.itemMenu = Menu;
			EventInteractivePrompt prompt = box.AddComponent<EventInteractivePrompt>();
			// Without a prompt the box gets no tag and no prompt link. The contact test relies on
			// this to open the box by walking in.
			if (!withPrompt) return;
			box.tag = "EventPrompt";
			access.eventPrompt = prompt;
		});
		// One step lets the player pick up the box's prompt before the first assert reads
		// currentPromptInFocus.
		StandIn.Step();
	}

	void OpenBox()
	{
		Press("A");
		StandIn.Run(0.7f);
	}

	[Fact]
	public void APutsAnItemIntoTheStoryBox()
	{
		Start(0);
		Assert.NotNull(Actor.currentPromptInFocus);
		OpenBox();
		Assert.True(ItemMenuRig.storage.menuIsOpen && Menu.menuOpen && Menu.storageIsOpen);
		Assert.True(Actor.playerBehaviour.inputLock);
		Press("A");
		Press("A");
		// The first A picks slot 0 and the second sends its item to the box. The inventory slot
		// empties to ID 0, and box slot 0 gets ID 1 with quantity 2.
		Assert.Equal(new[] { 0, 1, 2 }, new[] { Actor.itemInInventoryID[0], manager.itemBoxItemID[0], manager.itemBoxItemQuantity[0] });
		Assert.Equal("2", ItemMenuRig.storage.storageSlots[0].itemQuantity.text);
		Press("B");
		Assert.False(ItemMenuRig.storage.menuIsOpen || Menu.menuOpen);
		Assert.False(Actor.playerBehaviour.inputLock);
		// After closing, slot 0 of the story save also reads 0, where Build had put the bandages.
		Assert.Equal(0, manager.storyGameCharacterData[0].itemInInventoryID[0]);
	}

	// The box slot under the cursor after moving to the storage side and 15 rows down: the story
	// box (36 slots) stops at row 11, the EX box runs on; the swap goes into a full slot.
	[Theory]
	[InlineData(0, 33)]
	[InlineData(1, 45)]
	public void TheCursorStaysInsideEachBoxAndSwapsIntoAFullSlot(int gameMode, int slot)
	{
		Start(gameMode);
		// Each mode has its own box arrays, chosen here so one theory covers both modes.
		int[] ids = gameMode == 0 ? manager.itemBoxItemID : manager.itemBoxEXItemID;
		int[] quantities = gameMode == 0 ? manager.itemBoxItemQuantity : manager.itemBoxEXItemQuantity;
		ids[slot] = 4;
		quantities[slot] = 3;
		OpenBox();
		Press("A");
		for (int i = 0; i < 15; i++) Press("DPadDown");
		Press("A");
		// The swap trades both ways. The inventory gets item 4 with quantity 3 from the box, and
		// the box slot gets the bandages, item 1 with quantity 2.
		Assert.Equal(new[] { 4, 3, 1, 2 }, new[] { Actor.itemInInventoryID[0], Actor.itemInInventoryQuantity[0], ids[slot], quantities[slot] });
	}

	[Fact]
	public void TapsSwapWithTheTappedBoxSlot()
	{
		Start(0);
		manager.itemBoxItemID[5] = 4;
		OpenBox();
		// The touch camera is moved to x = 100, the same x where Tap places each slot.
		Menu.touchCamera.transform.position = new Vector3(100, 0, 0);
		Tap(Menu.inventorySlots[0].gameObject);
		Tap(ItemMenuRig.storage.storageSlots[5].gameObject);
		// Tapping inventory slot 0 and then box slot 5 swaps them. The bandages land in box slot
		// 5, item 4 comes out into the inventory, and box slot 0 stays empty.
		Assert.Equal(new[] { 4, 1, 0 }, new[] { Actor.itemInInventoryID[0], manager.itemBoxItemID[5], manager.itemBoxItemID[0] });
		Tap(ItemMenuRig.storage.storageSlots[5].gameObject);
		Tap(ItemMenuRig.storage.storageSlots[7].gameObject);
		// Tapping two box slots moves the item between them: slot 5 empties and slot 7 holds the
		// bandages.
		Assert.Equal(new[] { 0, 1 }, new[] { manager.itemBoxItemID[5], manager.itemBoxItemID[7] });
	}

	[Fact]
	public void WalkingIntoABoxWithoutAPromptOpensIt()
	{
		Start(0, false);
		// Without a prompt the trigger itself opens the storage, and the storage records the actor
		// that entered.
		StandIn.Run(0.1f);
		Assert.True(ItemMenuRig.storage.menuIsOpen && Menu.storageIsOpen);
		Assert.Same(Actor, ItemMenuRig.storage.controllableActor);
	}

	// The touched slot stands alone in front of the touch camera.
	static void Tap(GameObject slot)
	{
		slot.transform.position = new Vector3(100, 0, 5);
		BoxCollider collider = slot.AddComponent<BoxCollider>();
		// The mouse goes to the middle of the screen, and the button press lands on the slot's
		// collider during the following step.
		StandIn.SetMousePosition(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		StandIn.MouseDown(0);
		StandIn.Step();
		// The collider is removed right after its frame, so a later tap cannot hit this slot
		// again.
		Object.DestroyImmediate(collider);
	}
}
