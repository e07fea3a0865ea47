using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A room's HUD as its scene holds it: the item menu (AbstractionMainUIBottom) with its slots, action
// and equip lists, and the storage box beside it; the player spawned from its prefab. Shared by J42-J44.
public static class ItemMenuRig
{
	public static AbstractionMainUIBottom menu;
	public static AbstractionInventoryStorage storage;
	public static AbstractionControllableActor actor;

	// The save slot holds the given (item ID, quantity) pairs from inventory slot 0 on.
	public static void Build(AbstractionGameManager manager, int gameMode, params int[] items)
	{
		manager.gameMode = gameMode;
		SavableCharacterData save = gameMode == 0 ? manager.storyGameCharacterData[0] : manager.extraGameCharacterData[0];
		for (int i = 0; i < items.Length / 2; i++) { save.itemInInventoryID[i] = items[2 * i]; save.itemInInventoryQuantity[i] = items[2 * i + 1]; }
		save.currentHealth = 40;
		DatabaseAbstractionSkill none = ScriptableObject.CreateInstance<DatabaseAbstractionSkill>();
		none.skillName = "None";
		AbstractionCore.Instance.databaseSkills = new[] { none };
		StandIn.Build(() =>
		{
			menu = Scenes.ItemMenu();
			storage = menu.storage;
			actor = Object.Instantiate(Scenes.PlayerPrefab()).GetComponent<AbstractionControllableActor>();
		});
		StandIn.Run(0.2f);
	}
}

public class J42 : Scene
{
	AbstractionGameManager manager;
	AbstractionMainUIBottom Menu => ItemMenuRig.menu;
	AbstractionControllableActor Actor => ItemMenuRig.actor;

	// Bandages x2 in slot 0, a pistol in slot 1, a knife in slot 2, bullets in slot 3.
	void Start()
	{
		manager = Game();
		ItemMenuRig.Build(manager, 0, 1, 2, 4, 5, 6, 1, 5, 20);
	}

	void Open()
	{
		Press("X");
		StandIn.Run(0.3f);
	}

	[Fact]
	public void XOpensTheMenuAndABandageHeals()
	{
		Start();
		Assert.Equal(0.4f, Menu.lifebarFill.fillAmount, 3);
		Assert.Equal("2", Menu.inventorySlots[0].itemQuantity.text);
		Open();
		Assert.True(Menu.menuOpen);
		Press("A");
		Assert.True(Menu.actionButton.activeSelf);
		Assert.Equal("Use", Menu.primaryActionText.text);
		Press("A");
		Assert.Equal(90, Actor.currentHealth);
		Assert.Equal("1", Menu.inventorySlots[0].itemQuantity.text);
		Assert.Equal(0.9f, Menu.lifebarFill.fillAmount, 3);
		Press("X");
		Assert.False(Menu.menuOpen);
		// Closed, the menu leaves no button held: the player walks, not crouches.
		StandIn.Run(0.3f);
		Walk(1f);
		Assert.Equal(2.5f, Actor.transform.position.z, 1);
	}

	[Fact]
	public void EquipsMainSubAndEmergencyAndChecksTheDescription()
	{
		Start();
		Core().databaseItems[6].itemDescription = "A knife.";
		Open();
		Presses("DPadLeft", "A");
		Assert.Equal("Equip", Menu.primaryActionText.text);
		Press("A");
		Assert.Equal(1, Actor.equipMainSlotID);
		Assert.True(Menu.equipMainSlot.itemImage.enabled);
		Presses("DPadLeft", "A", "A");
		Assert.True(Menu.selectEquipOptionsButton.activeSelf);
		Presses("DPadDown", "A");
		Assert.Equal(2, Actor.equipEmergencySlotID);
		Presses("A", "A", "A");
		Assert.Equal(2, Actor.equipSubSlotID);
		Presses("A", "DPadDown", "DPadDown", "DPadDown", "A");
		Assert.True(Menu.descriptionWindow.activeSelf);
		Assert.Equal("A knife.", Menu.textItemDescription.text);
		Press("B");
		Assert.False(Menu.descriptionWindow.activeSelf);
	}

	[Fact]
	public void MoveSwapsSlotsAndDiscardEmptiesOne()
	{
		Start();
		Open();
		Presses("A", "DPadDown", "A", "DPadLeft", "A");
		Assert.Equal(new[] { 4, 1 }, new[] { Actor.itemInInventoryID[0], Actor.itemInInventoryID[1] });
		Touch(() => Menu.PressInventoryButton(3), Menu.PressButtonDiscard);
		Assert.Equal(0, Actor.itemInInventoryID[3]);
		Assert.False(Menu.inventorySlots[3].itemImage.enabled);
		Touch(() => Menu.PressInventoryButton(1), Menu.PressButtonMove, () => Menu.PressInventoryButton(3));
		Assert.Equal(new[] { 0, 1 }, new[] { Actor.itemInInventoryID[1], Actor.itemInInventoryID[3] });
	}

	[Fact]
	public void TheDPadQuickChangesWhileTheMenuIsClosed()
	{
		Start();
		Press("DPadUp");
		Assert.Equal(1, Actor.equipMainSlotID);
		StandIn.Run(0.5f);
		Menu.PressInventoryButton(2);
		Assert.Equal(2, Actor.equipSubSlotID);
		StandIn.Run(0.5f);
		Menu.PressInventoryButton(0);
		Assert.Equal(90, Actor.currentHealth);
	}

	static AbstractionCore Core() { return AbstractionCore.Instance; }

	static void Presses(params string[] buttons)
	{
		foreach (string button in buttons) Press(button);
	}

	// On-screen buttons of the menu, one a frame.
	static void Touch(params System.Action[] buttons)
	{
		foreach (System.Action button in buttons) { button(); StandIn.Step(); }
	}
}
