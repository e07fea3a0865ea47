using UnityEngine;
using Xunit;

public class J24 : Scene
{
	AbstractionGameManager manager;
	PlayerBehaviour player;
	AbstractionEnemy enemy;

	// The knife equipped from save slot 0 (its hit box in front of the hand); an enemy within reach.
	void Start(int gameMode)
	{
		// Fixed seed so random rolls repeat between runs.
		Random.InitState(24);
		manager = Game();
		manager.gameMode = gameMode;
		// ID 6 here must match the inventory ID written into the save slot below.
		DatabaseAbstractionInventoryItem knife = AbstractionCore.Instance.databaseItems[6];
		GameObject prefab = StandIn.Prefab("Knife");
		Kit.Fill(prefab.AddComponent<AbstractionWeapon>(), "scopeCamera").itemData = knife;
		BoxCollider hitBox = prefab.AddComponent<BoxCollider>();
		hitBox.isTrigger = true;
		hitBox.center = new Vector3(0, 1, 0.8f);
		knife.itemEquipPrefab = prefab;
		// The hit box opens 0.1 s into the swing and stays 0.2 s, so it overlaps the enemy within
		// the run after the press.
		knife.startHitBoxDelay = 0.1f; knife.hitBoxLifespan = 0.2f;
		knife.weaponSpecialBuildup = 10; knife.weaponKnockBackForce = 2; knife.weaponStunTime = 1f;
		// Story mode reads the story slots, any other mode the extra-game slots.
		SavableCharacterData save = gameMode == 0 ? manager.storyGameCharacterData[0] : manager.extraGameCharacterData[0];
		save.itemInInventoryID[0] = 6; save.itemInInventoryQuantity[0] = 1; save.equipSubSlotID = 0;
		player = WorldRig.Room(Vector3.zero);
		enemy = WorldRig.Enemy(new Vector3(0, 0, 1.3f), 180f);
		// 15 health and a knife hit of 10 leave 5: hurt, not dead.
		enemy.maximumHealth = 15;
		// Keeps the enemy from hitting back during the test.
		enemy.canAttack = false;
		enemy.walkSpeed = enemy.runSpeed = 0f;
		StandIn.Run(0.5f);
	}

	[Fact]
	public void AKnifeHitStaggersAndOpensTheSpecialAttackThatKillsTheEnemy()
	{
		Start(0);
		enemy.audioGrowl.Play();
		// The prompt should copy the camera's rotation, so the camera is turned away from its
		// default.
		player.cameraBehaviour.camAngleX = 30f;
		Vector3 before = enemy.transform.position;
		Press("ZL");
		StandIn.Run(0.1f);
		Assert.Equal(5, enemy.currentHealth);
		Assert.True(enemy.waitingForDamageStun);
		Assert.Contains("TakingDamage", enemy.animator.triggers);
		// Knock-back pushes the enemy away from the player, along +z.
		Assert.True(enemy.transform.position.z > before.z + 0.1f);
		Assert.False(enemy.audioGrowl.isPlaying);
		Assert.True(enemy.specialAttackPrompt.activeSelf && enemy.specialAttackTrigger.enabled);
		Assert.Equal(player.cameraBehaviour.primaryCamera.transform.rotation.eulerAngles, enemy.specialAttackPrompt.transform.rotation.eulerAngles);
		StandIn.Run(0.5f);
		Assert.Same(enemy.specialAttackTrigger.GetComponent<EventInteractivePrompt>(), player.controllableActor.currentPromptInFocus);
		Press("A");
		StandIn.Run(0.3f);
		Assert.Contains("SpecialAttack", player.playerAnimator.triggers);
		Assert.True(player.inputLock && player.controllableActor.invincible);
		StandIn.Run(1f);
		Assert.Equal(0, enemy.currentHealth);
		Assert.False(enemy.specialAttackPrompt.activeSelf);
		StandIn.Run(1.1f);
		Assert.True(enemy.animator.bools["Defeated"]);
		StandIn.Run(2f);
		// Unity's == reports a destroyed object as null.
		Assert.True(enemy == null);
		Assert.Equal(0, manager.EXModeGainedEXP);
	}

	[Fact]
	public void InEXModeADefeatCountsGivesEXPAndDropsMoneyOrLoot()
	{
		Start(1);
		GameObject money = StandIn.Prefab("eventMoneyPickup");
		money.tag = "EventPrompt";
		money.AddComponent<BoxCollider>().isTrigger = true;
		money.AddComponent<EventInteractivePrompt>().interactionTitle = "Pick up";
		money.AddComponent<AbstractionEventCore>();
		// EX-mode drops load their money pickup from this resource path.
		StandIn.RegisterResource("PropPrefabs/eventMoneyPickup", money);
		enemy.lootItems = new[] { StandIn.Prefab("Bandages") };
		Assert.Equal(1, manager.EXModeCurrentEnemyCount);
		// With itemDropRateItem at 1 the drop is money; at 0 it is the loot item.
		enemy.itemDropRate = 1f;
		enemy.itemDropRateItem = 1f;
		// 20 damage exceeds the 15 maximum, so one call kills.
		enemy.AcceptDamage(20, 0, 0f, 0, Vector3.zero, 0);
		Assert.Equal(new[] { 1, 0 }, new[] { manager.EXModeEnemyKOCountCurrent, manager.EXModeCurrentEnemyCount });
		StandIn.Run(3.1f);
		Assert.True(enemy == null);
		Assert.Equal(10, manager.EXModeGainedEXP);
		Assert.Equal(10, Object.FindObjectOfType<AbstractionEventCore>().pickupCurrency);
		// The money lands at the player's feet, titled with its amount before the player finds it.
		Assert.Equal("Pick up 10", manager.manager_topUI.textInteraction.text);

		enemy = WorldRig.Enemy(new Vector3(3, 0, 3), 0f);
		enemy.lootItems = new[] { StandIn.Prefab("Bandages") };
		enemy.itemDropRate = 1f;
		enemy.itemDropRateItem = 0f;
		// One step so the new enemy starts before it is damaged.
		StandIn.Step();
		enemy.AcceptDamage(200, 0, 0f, 0, Vector3.zero, 0);
		StandIn.Run(3.1f);
		// The loot appears at the enemy's position raised by 0.7.
		Assert.Equal(new Vector3(3, 0.7f, 3), GameObject.Find("Bandages(Clone)").transform.position);
		Assert.Equal(2, manager.EXModeEnemyKOCountCurrent);
	}
}
