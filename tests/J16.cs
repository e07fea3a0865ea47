/*
 * Checks the actor's inventory rules: stacking pickups, a full inventory, moves in the item menu
 * and to the storage boxes, and using items and key items. Start writes the given (ID, quantity)
 * pairs into story slot 0 with health 30 and spawns the player at the origin. Pickup drops a
 * contact prompt 1.5 units ahead whose event core gives an item, then runs 1.5 s so the player
 * walks into it.
 */
using UnityEngine;
using Xunit;

public class J16 : Scene
{
	AbstractionGameManager manager;
	AbstractionControllableActor Actor => PlayerRig.actor;

	void Start(params int[] slots)
	{
		manager = Game();
		PlayerRig.Save(0, slots).currentHealth = 30;
		PlayerRig.Spawn(Vector3.zero);
	}

	// Bandages lying in the player's way, picked up on contact.
	GameObject Pickup(int item, int quantity)
	{
		GameObject box = null;
		StandIn.Build(() =>
		{
			box = new GameObject("Pickup");
			box.tag = "EventPrompt";
			box.transform.position = new Vector3(0, 1, 1.5f);
			box.AddComponent<BoxCollider>().isTrigger = true;
			EventInteractivePrompt prompt = box.AddComponent<EventInteractivePrompt>();
			prompt.activateOnContact = true;
			AbstractionEventCore core = box.AddComponent<AbstractionEventCore>();
			core.itemPickup = PlayerRig.items[item];
			core.itemQuantity = quantity;
			EventSingleLineOnContact line = box.AddComponent<EventSingleLineOnContact>();
			line.eventPrompt = prompt;
			line.displayTime = 0.5f;
		});
		StandIn.Run(1.5f);
		return box;
	}

	[Fact]
	public void APickupFillsTheStackAndCarriesTheRestToANewSlot()
	{
		Start(1, 4);
		Pickup(1, 3);
		// Worked: 4 bandages plus 3 fill slot 0 to 5 and the remaining 2 open slot 1, so 5 is the
		// stack limit here.
		Assert.Equal(new[] { 1, 5, 1, 2 }, new[] { Actor.itemInInventoryID[0], Actor.itemInInventoryQuantity[0], Actor.itemInInventoryID[1], Actor.itemInInventoryQuantity[1] });
		Assert.Equal("2", PlayerRig.menu.inventorySlots[1].itemQuantity.text);
	}

	// Twelve knives fill the inventory: the pickup stays and says so; a full stack takes no more.
	[Fact]
	public void AFullInventoryRefusesThePickup()
	{
		Start(6, 1, 6, 1, 6, 1, 6, 1, 6, 1, 6, 1, 6, 1, 6, 1, 6, 1, 6, 1, 6, 1, 1, 5);
		GameObject box = Pickup(1, 1);
		Assert.True(box != null);
		Assert.Equal("Can't carry any more items...", manager.manager_topUI.textBottom.text);
		// All twelve slots are taken, so 10 of item 5 are refused and the full bandage stack in
		// slot 11 stays at 5.
		Assert.False(Actor.AttemptAddItemToInventory(PlayerRig.items[5], 10));
		Assert.Equal(5, Actor.itemInInventoryQuantity[11]);
		// An ID of 0 frees slot 3, and the whole 10 then go there.
		Actor.itemInInventoryID[3] = 0;
		Assert.True(Actor.AttemptAddItemToInventory(PlayerRig.items[5], 10));
		Assert.Equal(new[] { 5, 10 }, new[] { Actor.itemInInventoryID[3], Actor.itemInInventoryQuantity[3] });
	}

	// The item menu moves the bandages onto the equipped pistol's slot; a shot then spends a round.
	[Fact]
	public void SwapsKeepTheEquippedSlotAndMoveToTheBoxes()
	{
		Start(4, 5, 1, 2);
		Actor.EquipWeaponMain(0);
		StandIn.Run(1f);
		foreach (string button in new[] { "X", "DPadLeft", "A", "DPadDown", "A", "DPadRight", "A", "X" }) PlayerRig.Press(button, 0.3f);
		PlayerRig.Hold("L");
		StandIn.Run(0.1f);
		PlayerRig.Press("ZL");
		PlayerRig.Release("L");
		// Pistol (4, 5) and bandages (1, 2) change places, the shot leaves 4 rounds, and
		// equipMainSlotID and slotInInventory follow the pistol to slot 1.
		Assert.Equal(new[] { 1, 2, 4, 4, 1, 1 }, new[] { Actor.itemInInventoryID[0], Actor.itemInInventoryQuantity[0], Actor.itemInInventoryID[1], Actor.itemInInventoryQuantity[1], Actor.equipMainSlotID, Actor.equippedWeaponMain.slotInInventory });
		manager.itemBoxItemID[2] = 6;
		Actor.SwapInventoryToStorage(0, 2, 0);
		// With 0 as the third argument, slot 0 trades with item box 2: slot 0 gets the knife and
		// the box gets the two bandages.
		Assert.Equal(new[] { 6, 1, 2 }, new[] { Actor.itemInInventoryID[0], manager.itemBoxItemID[2], manager.itemBoxItemQuantity[2] });
		Actor.SwapInventoryToStorage(0, 3, 1);
		// With 1, the EX box is used: the knife moves into its empty slot 3 and inventory slot 0
		// is left empty.
		Assert.Equal(new[] { 0, 6 }, new[] { Actor.itemInInventoryID[0], manager.itemBoxEXItemID[3] });
		Actor.SwapInventoryToStorage(1, 3, 2);
		// With 2 nothing moves, and slot 1 keeps the pistol.
		Assert.Equal(4, Actor.itemInInventoryID[1]);
	}

	[Fact]
	public void UsingAndRemovingItems()
	{
		Start(2, 1, 1, 2, 1, 1);
		Actor.UseItem(1);
		// Each bandage adds 50: 30 becomes 80, the next use is held at 100, and the spent slot is
		// cleared to 0/0.
		Assert.Equal(new[] { 80, 1 }, new[] { Actor.currentHealth, Actor.itemInInventoryQuantity[1] });
		Actor.UseItem(1);
		Assert.Equal(new[] { 100, 0, 0 }, new[] { Actor.currentHealth, Actor.itemInInventoryID[1], Actor.itemInInventoryQuantity[1] });
		Actor.RemoveItemFromInventory(PlayerRig.items[1]);
		Assert.Equal(0, Actor.itemInInventoryID[2]);
		Assert.False(Actor.GetItemExistsInInventory(PlayerRig.items[1]));

		EventInteractivePrompt prompt = Kit.Add<EventInteractivePrompt>(null, "Lock");
		Actor.currentPromptInFocus = prompt;
		Actor.UseKeyItem(0);
		Assert.True(prompt.promptActivated && Actor.isUsingItemOnEvent && PlayerRig.player.inputLock);
		Assert.Same(PlayerRig.items[2], Actor.eventItemBeingUsed);
		// Using a key item on the focused prompt keeps its quantity and locks input until about a
		// second later.
		Assert.Equal(1, Actor.itemInInventoryQuantity[0]);
		StandIn.Run(1.1f);
		Assert.False(PlayerRig.player.inputLock);
	}
}
