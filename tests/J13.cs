using UnityEngine;
using Xunit;

// A room with the HUD's item menu, the player spawned by the room from its prefab, weapon prefabs on
// the item table (pistol 4 with its laser sight, knife 6 with its hit box, dynamite 7, a stone 8) and
// enemies as their scenes hold them. Shared by J13-J20.
public static class PlayerRig
{
	public static AbstractionGameManager manager;
	public static PlayerBehaviour player;
	public static AbstractionControllableActor actor;
	public static AbstractionMainUIBottom menu;
	public static DatabaseAbstractionInventoryItem[] items;

	// The save slot of the game mode holds the given (item ID, quantity) pairs from slot 0 on.
	public static SavableCharacterData Save(int gameMode, params int[] slots)
	{
		manager = AbstractionGameManager.Instance;
		manager.gameMode = gameMode;
		SavableCharacterData save = (gameMode == 1 ? manager.extraGameCharacterData : manager.storyGameCharacterData)[0];
		for (int i = 0; i < slots.Length / 2; i++) { save.itemInInventoryID[i] = slots[2 * i]; save.itemInInventoryQuantity[i] = slots[2 * i + 1]; }
		Weapons();
		return save;
	}

	public static void Spawn(Vector3 position, float yaw = 0f)
	{
		// The HUD comes a frame after the room, when the player it reads is there.
		StandIn.Build(() => Scenes.BuildRoom("gameplayRangerStation", 0, position, yaw));
		StandIn.Step();
		StandIn.Build(() => menu = Scenes.ItemMenu());
		StandIn.Run(0.5f);
		player = manager.playerController;
		actor = player.controllableActor;
	}

	public static void Press(string button, float seconds = 0.1f)
	{
		Hold(button);
		StandIn.Step();
		Release(button);
		StandIn.Run(seconds);
	}

	public static void Hold(string button) { manager.controlLayer.SendMessage("pushButton" + button); }
	public static void Release(string button) { manager.controlLayer.SendMessage("releaseButton" + button); }

	public static AbstractionEnemy Enemy(Vector3 position)
	{
		AbstractionEnemy enemy = null;
		StandIn.Build(() =>
		{
			GameObject go = new GameObject("Enemy");
			go.tag = "Enemy";
			go.transform.position = position;
			go.AddComponent<CharacterController>();
			enemy = Kit.Fill(go.AddComponent<AbstractionEnemy>(), "grapplingLockedPosition", "defeatEffect");
			enemy.specialAttackTrigger = enemy.specialAttackPrompt.AddComponent<SphereCollider>();
			enemy.specialAttackTrigger.isTrigger = true;
			enemy.attackAttemptRecycleTime = 100f;
		});
		return enemy;
	}

	static void Weapons()
	{
		items = AbstractionCore.Instance.databaseItems;
		DatabaseAbstractionInventoryItem pistol = items[4], knife = items[6], dynamite = items[7], stone = items[8];
		AbstractionWeapon gun = Weapon(pistol);
		gun.laserSight = Kit.Add<LaserSight>(gun.gameObject, "Laser");
		gun.laserRenderers = new Renderer[] { gun.laserSight.gameObject.AddComponent<MeshRenderer>() };
		pistol.itemUsageRecycleTime = 0.5f; pistol.weaponPiercing = 1; pistol.weaponRecoil = 4f;
		BoxCollider hitBox = Weapon(knife).gameObject.AddComponent<BoxCollider>();
		hitBox.isTrigger = true;
		hitBox.size = new Vector3(1, 2, 2);
		hitBox.center = new Vector3(0, 1, 1);
		knife.startHitBoxDelay = 0.2f; knife.hitBoxLifespan = 0.3f; knife.itemUsageRecycleTime = 0.6f;
		dynamite.itemName = "Dynamite";
		stone.itemName = "Stone";
		foreach (DatabaseAbstractionInventoryItem item in new[] { dynamite, stone })
		{
			item.itemType = DatabaseAbstractionInventoryItem.itemCategory.SecondaryWeapon;
			item.itemWeaponIsThrowingType = true;
			item.itemAnimationType = 7;
			item.itemMaxStackSize = 5;
			item.weaponPower = 30;
			item.projectileAttackPrefab = Projectile(item);
			Weapon(item);
		}
	}

	static AbstractionWeapon Weapon(DatabaseAbstractionInventoryItem item)
	{
		GameObject prefab = StandIn.Prefab(item.itemName);
		AbstractionWeapon weapon = Kit.Fill(prefab.AddComponent<AbstractionWeapon>(), "scopeCamera");
		weapon.itemData = item;
		weapon.audioSourceEmpty.clip = weapon.audioSourceUse.clip = new AudioClip();
		weapon.renderers = new Renderer[] { Kit.Add<MeshRenderer>(prefab, "Model") };
		item.itemEquipPrefab = prefab;
		return weapon;
	}

	// A thrown stick of dynamite (its blast collider off until it detonates) or a stone (hitting on
	// contact); both fly through their character controller.
	static GameObject Projectile(DatabaseAbstractionInventoryItem item)
	{
		GameObject prefab = StandIn.Prefab(item.itemName + "Projectile");
		AbstractionDynamiteProjectile projectile = prefab.AddComponent<AbstractionDynamiteProjectile>();
		projectile.itemData = item;
		projectile.controller = prefab.AddComponent<CharacterController>();
		projectile.controller.center = new Vector3(0, 0.1f, 0);
		projectile.controller.height = 0.2f;
		projectile.controller.radius = 0.1f;
		projectile.graphics = Kit.Object(prefab, "Graphics");
		projectile.allowRotation = true;
		projectile.rotationSpeed = new Vector3(0, 0, 360);
		projectile.disableHitboxOnGround = true;
		SphereCollider hitBox = prefab.AddComponent<SphereCollider>();
		hitBox.isTrigger = true;
		if (item.itemName == "Stone") { hitBox.radius = 0.3f; projectile.baseCollider = hitBox; projectile.isExplosive = false; }
		else { hitBox.radius = 3f; hitBox.enabled = false; projectile.explosionCollider = hitBox; }
		return prefab;
	}
}

public class J13 : Scene
{
	// Story slot: 40 health, two bandages, the pistol equipped from slot 1, skill 3 on.
	[Fact]
	public void StartLoadsTheStorySlotAndATeleportWritesItBack()
	{
		AbstractionGameManager manager = Game();
		SavableCharacterData save = PlayerRig.Save(0, 1, 2, 4, 5);
		save.currentHealth = 40; save.equipMainSlotID = 1; save.skillEquipped[3] = true;
		PlayerRig.Spawn(Vector3.zero);
		AbstractionControllableActor actor = PlayerRig.actor;
		Assert.Equal(new[] { 40, 1, 2, 4, 5 }, new[] { actor.currentHealth, actor.itemInInventoryID[0], actor.itemInInventoryQuantity[0], actor.itemInInventoryID[1], actor.itemInInventoryQuantity[1] });
		Assert.Equal("Pistol", actor.equippedWeaponMain.itemData.itemName);
		Assert.True(actor.skillEquipped[3]);

		actor.UseItem(0);
		StandIn.Build(() =>
		{
			GameObject door = new GameObject("Teleport");
			door.tag = "Teleport";
			door.transform.position = new Vector3(0, 1, 2);
			door.AddComponent<BoxCollider>().isTrigger = true;
			AbstractionTeleportPoint point = door.AddComponent<AbstractionTeleportPoint>();
			point.nextRoomName = "gameplayTrailheadStart";
		});
		manager.controlLayer.ControlStickLeft = new Vector2(0, 1);
		StandIn.Run(3f);
		Assert.Equal(new[] { 90, 1, 1, 1 }, new[] { save.currentHealth, save.itemInInventoryID[0], save.itemInInventoryQuantity[0], save.equipMainSlotID });
		Assert.Contains("loadNextSceneEmpty", StandIn.LoadedScenes);
	}

	// Title row 1 (Zero Chapter) plays character 4 with the inventory the row put in its story slot.
	[Fact]
	public void TheTitleRowsCharacterSpawnsWithItsOwnSlot()
	{
		Scenes.RegisterAll();
		StandIn.LoadScene(Scenes.Boot);
		StandIn.Run(24f);
		Press("DPadDown");
		Press("A");
		StandIn.Run(5f);
		AbstractionControllableActor actor = AbstractionGameManager.Instance.playerController.controllableActor;
		Assert.Equal(new[] { 46, 46 }, new[] { actor.itemInInventoryID[0], actor.itemInInventoryQuantity[0] });
	}

	// EX mode reads the extra slot (and enters the hub at full health); other modes load nothing.
	[Theory]
	[InlineData(1, "frontierFightersHub", 100, 6)]
	[InlineData(1, "gameplayRangerStation", 30, 6)]
	[InlineData(2, "gameplayRangerStation", 100, 0)]
	public void TheModeChoosesTheSlot(int gameMode, string room, int health, int item)
	{
		AbstractionGameManager manager = Game();
		manager.nextRoomToLoad = room;
		manager.storyGameCharacterData[0].itemInInventoryID[0] = 1;
		PlayerRig.Save(gameMode == 2 ? 1 : gameMode, 6, 1).currentHealth = 30;
		manager.gameMode = gameMode;
		PlayerRig.Spawn(Vector3.zero);
		Assert.Equal(new[] { health, item }, new[] { PlayerRig.actor.currentHealth, PlayerRig.actor.itemInInventoryID[0] });
	}
}
