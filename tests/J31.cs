/*
 * Tests for pickups, which are trigger objects that join a prompt, an event core and a single-line
 * dialogue. The player walks onto a pickup, presses A, and the pickup either lands in the
 * inventory or is credited as currency. The pickup then marks its slot in the manager's pickup
 * conditions and destroys itself. A full inventory leaves the pickup where it is and shows a
 * message instead. The last test sets conditions and switches before the first frame and checks
 * which pickups exist at load.
 */
using UnityEngine;
using Xunit;

public class J31 : Scene
{
	AbstractionGameManager manager;
	AbstractionControllableActor actor { get { return manager.playerActor; } }

	// Boot objects, a room whose player spawns at the origin facing +z, and the room's item menu HUD.
	void Boot(System.Action room, params int[] carried)
	{
		manager = Room(room, carried);
		StandIn.Run(0.04f);
		// The menu joins once the player has spawned: its Update reads the player actor from its first frame.
		StandIn.Build(() => Scenes.ItemMenu());
		StandIn.Run(0.2f);
	}

	/// <summary>
	/// Builds a pickup at height 1 and distance z ahead of the spawn. An item above 0 is fetched
	/// from the item database; 0 means no item, which leaves only the currency. Each pickup gives 2
	/// of its item and records itself in pickup condition slot 5.
	/// </summary>
	static AbstractionEventCore Pickup(float z, int item, int currency)
	{
		GameObject go = new GameObject("Pickup");
		go.transform.position = new Vector3(0, 1, z);
		go.tag = "EventPrompt";
		go.AddComponent<BoxCollider>().isTrigger = true;
		EventInteractivePrompt prompt = go.AddComponent<EventInteractivePrompt>();
		prompt.interactionTitle = "Take";
		AbstractionEventCore core = go.AddComponent<AbstractionEventCore>();
		core.itemPickup = item > 0 ? Object.FindObjectOfType<AbstractionCore>().databaseItems[item] : null;
		core.itemQuantity = 2;
		core.itemSwitchID = 5;
		core.pickupCurrency = currency;
		EventSingleLineOnContact line = go.AddComponent<EventSingleLineOnContact>();
		line.eventPrompt = prompt;
		line.dialogueText = "Found it.";
		line.displayTime = 1f;
		return core;
	}

	void TakeAt(float walk)
	{
		manager.controlLayer.ControlStickLeft = new Vector2(0, 1); StandIn.Run(walk); manager.controlLayer.ControlStickLeft = Vector2.zero;
		// Taps A for exactly one frame; the release and the extra frame make it a single press
		// instead of a held button.
		manager.controlLayer.pushButtonA(); StandIn.Step(); manager.controlLayer.releaseButtonA(); StandIn.Step();
	}

	[Fact]
	public void ItemPickupIsOfferedTakenAndLeavesThePlayerFree()
	{
		AbstractionEventCore pickup = null;
		Boot(() => pickup = Pickup(3f, 1, 0));
		manager.controlLayer.ControlStickLeft = new Vector2(0, 1); StandIn.Run(0.6f); manager.controlLayer.ControlStickLeft = Vector2.zero;
		// The prompt title combines the prompt's own "Take" with the name of database item 1.
		Assert.Equal("Take Bandage", manager.manager_topUI.textInteraction.text);
		TakeAt(0f);
		Assert.True(pickup.eventIsActivated && actor.hasEventActivated);
		Assert.False(pickup.eventCollider.enabled || manager.manager_topUI.imageButtonInteract.enabled);
		Assert.Equal("Found it.", manager.manager_topUI.textBottom.text);
		StandIn.Run(1.1f);
		// Inventory slot 0 holds item 1 with quantity 2, once the 1 s line has ended (the test
		// waits 1.1 s).
		Assert.Equal(new[] { 1, 2 }, new[] { actor.itemInInventoryID[0], actor.itemInInventoryQuantity[0] });
		Assert.Equal(1, manager.gameItemPickupCondition[5]);
		// Comparing with null uses Unity's equality, which is true once the object has been
		// destroyed.
		Assert.True(pickup == null);
		Assert.False(actor.hasEventActivated || manager.playerController.inputLock);
		Assert.Equal(string.Empty, manager.manager_topUI.textBottom.text);
	}

	[Fact]
	public void FullInventoryLeavesThePickupInPlace()
	{
		AbstractionEventCore pickup = null;
		// Twelve carried entries of item 2 fill the inventory, so the pickup is refused.
		Boot(() => pickup = Pickup(3f, 1, 0), 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2);
		TakeAt(0.6f);
		StandIn.Run(1.1f);
		Assert.Equal("Can't carry any more items...", manager.manager_topUI.textBottom.text);
		Assert.True(pickup != null && pickup.gameObject.activeSelf);
		// The refusal leaves the pickup active and its condition slot at 0, so it would still be
		// there on the next load.
		Assert.Equal(0, manager.gameItemPickupCondition[5]);
		Assert.False(actor.hasEventActivated);
		StandIn.Run(2f);
		Assert.Equal(string.Empty, manager.manager_topUI.textBottom.text);
	}

	[Fact]
	public void CurrencyPickupIsTitledWithItsAmountAndCredited()
	{
		AbstractionEventCore pickup = null;
		Boot(() => pickup = Pickup(3f, 0, 50));
		// With no item and 50 currency, the title becomes the amount and is already set after
		// boot, before the player comes near.
		Assert.Equal("Take 50", pickup.prompt.interactionTitle);
		TakeAt(0.6f);
		StandIn.Run(1.1f);
		Assert.Equal(50, manager.currencyMainPrimary);
		Assert.True(pickup == null);
	}

	[Fact]
	public void TakenPickupsAndSwitchesDecideWhatExistsAtLoad()
	{
		AbstractionEventCore taken = null, gone = null, hiddenOnTrue = null, hiddenOnFalse = null, kept = null;
		Scenes.RegisterAll();
		StandIn.Build(() =>
		{
			Scenes.BuildBoot();
			// The initializer is switched off and every pickup sits at z 10, out of reach, so only
			// the load-time checks act on them.
			Object.FindObjectOfType<AbstractionInitialize>().gameObject.SetActive(false);
			taken = Pickup(10f, 1, 0);
			gone = Pickup(10f, 1, 0);
			gone.forceDestructionViaSwitch = true;
			foreach (AbstractionEventCore core in new[] { hiddenOnTrue = Pickup(10f, 0, 0), hiddenOnFalse = Pickup(10f, 0, 0), kept = Pickup(10f, 0, 0) })
			{
				// Slot -1 ties these three to no pickup condition, so only their switch decides
				// whether they exist.
				core.itemSwitchID = -1;
				core.switchName = "get gear";
			}
			hiddenOnTrue.existIfSwitchIsTrue = false;
			hiddenOnFalse.existIfSwitchIsFalse = false;
			// This object watches a switch that this test never sets, so it is hidden through
			// existIfSwitchIsFalse.
			hiddenOnFalse.switchName = "register camping";
		});
		// The condition and the switch are set before the first Step, so the checks made on that
		// Step already see them.
		AbstractionGameManager.Instance.gameItemPickupCondition[5] = 1;
		AbstractionGameManager.Instance.SetSwitchStatusByName("get gear", true);
		StandIn.Step();
		Assert.False(taken.gameObject.activeSelf);
		Assert.True(gone == null);
		Assert.False(hiddenOnTrue.gameObject.activeSelf);
		Assert.False(hiddenOnFalse.gameObject.activeSelf);
		Assert.True(kept.gameObject.activeSelf);
	}
}
