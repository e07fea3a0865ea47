/*
 * Checks equipping from the D-pad quick slots and through EquipWeaponMain and EquipWeaponSub.
 * Equipped weapons are parented under the actor's weaponRight, and Shown reads the first
 * renderer's enabled flag as visibility. Destroyed weapons are tested with == null, which Unity's
 * object comparison makes true.
 */
using UnityEngine;
using Xunit;

public class J17 : Scene
{
	AbstractionGameManager manager;
	AbstractionControllableActor Actor => PlayerRig.actor;

	// The D-pad quick slots: up slot 1 pistol, right slot 3 knife, left slot 5 dynamite.
	void Start()
	{
		manager = Game();
		PlayerRig.Save(0, 0, 0, 4, 5, 0, 0, 6, 1, 0, 0, 7, 3);
		PlayerRig.Spawn(Vector3.zero);
	}

	static bool Shown(AbstractionWeapon weapon) { return weapon.renderers[0].enabled; }

	[Fact]
	public void TheDPadEquipsOnTheHandAndReplacesTheOldSubWeapon()
	{
		Start();
		PlayerRig.Press("DPadUp", 0.5f);
		AbstractionWeapon pistol = Actor.equippedWeaponMain;
		Assert.Equal("Pistol", pistol.itemData.itemName);
		Assert.Same(Actor.weaponRight.transform, pistol.transform.parent);
		Assert.Same(Actor, pistol.owner);
		// Equipping the pistol sets the animator's GestureID to 3 and fills the menu's main slot
		// image.
		Assert.Equal(3, PlayerRig.player.playerAnimator.integers["GestureID"]);
		Assert.True(PlayerRig.menu.equipMainSlot.itemImage.enabled);
		PlayerRig.Press("DPadRight", 0.5f);
		AbstractionWeapon knife = Actor.equippedWeaponSub;
		Assert.Equal(new object[] { "Knife", 3, false }, new object[] { knife.itemData.itemName, knife.slotInInventory, Shown(pistol) });
		PlayerRig.Press("DPadRight", 0.5f);
		// Pressing right again while the knife is the sub weapon moves it to the emergency slot,
		// hidden.
		Assert.Equal(new object[] { "Knife", 3, false }, new object[] { Actor.equippedWeaponEmergency.itemData.itemName, Actor.equipEmergencySlotID, Shown(Actor.equippedWeaponEmergency) });
		PlayerRig.Press("DPadLeft", 0.5f);
		Assert.Equal("Dynamite", Actor.equippedWeaponSub.itemData.itemName);
		Assert.True(knife == null);
		Assert.True(pistol != null);
		// Dynamite replaces the knife, whose object is destroyed, while the pistol survives and
		// the right hand ends with three children.
		Assert.Equal(3, Actor.weaponRight.transform.childCount);
	}

	[Fact]
	public void ANewMainWeaponDestroysTheOldOneAndEmptySlotsAreIgnored()
	{
		Start();
		StandIn.RegisterResource("ItemEquipPrefabs/Rifle", PlayerRig.items[4].itemEquipPrefab);
		PlayerRig.items[8].itemType = DatabaseAbstractionInventoryItem.itemCategory.MainWeapon;
		PlayerRig.items[8].itemEquipPrefab = null;
		// Item 8 becomes a main weapon with no prefab, so equipping it loads the prefab registered
		// under ItemEquipPrefabs/Rifle.
		PlayerRig.items[8].itemEquipPrefabName = "Rifle";
		Actor.itemInInventoryID[0] = 8;
		Actor.EquipWeaponMain(1);
		AbstractionWeapon pistol = Actor.equippedWeaponMain;
		StandIn.Run(0.5f);
		Actor.EquipWeaponMain(0);
		StandIn.Step();
		Assert.True(pistol == null);
		Assert.Equal(0, Actor.equippedWeaponMain.slotInInventory);
		AbstractionWeapon rifle = Actor.equippedWeaponMain;
		Actor.EquipWeaponMain(2);
		Actor.EquipWeaponSub(-1);
		Assert.Same(rifle, Actor.equippedWeaponMain);
		// Empty slot 2 and slot -1 change nothing: the rifle stays and the slot IDs stay 0 and -1.
		Assert.Equal(new[] { 0, -1 }, new[] { Actor.equipMainSlotID, Actor.equipSubSlotID });
	}

	[Fact]
	public void NoQuickChangeWhileLocked()
	{
		Start();
		// gunLock alone blocks the D-pad change.
		PlayerRig.player.gunLock = true;
		PlayerRig.Press("DPadUp");
		Assert.Null(Actor.equippedWeaponMain);
	}
}
