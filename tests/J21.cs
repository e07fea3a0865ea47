using UnityEngine;
using Xunit;

// The world's scene data for J21-J30: a room that spawns the player; an enemy as its prefab holds it.
public static class WorldRig
{
	public static AbstractionFadeTransitionManager fade;

	// A room at the origin whose spawn point puts the player at position; returns the spawned player.
	public static PlayerBehaviour Room(Vector3 position)
	{
		// Building the room spawns the player from this resource path, so it must be registered
		// first.
		StandIn.RegisterResource("PlayerPrefabs/PlayerRominic1", Scenes.PlayerPrefab());
		StandIn.Build(() => { Scenes.BuildRoom("room", 0, position, 0f); fade = Scenes.FadeManager(); });
		StandIn.Run(0.1f);
		// The room's spawned player is the one the manager holds.
		return AbstractionGameManager.Instance.playerController;
	}

	public static AbstractionEnemy Enemy(GameObject go)
	{
		go.tag = "Enemy";
		go.AddComponent<CharacterController>();
		AbstractionEnemy enemy = go.AddComponent<AbstractionEnemy>();
		enemy.animator = Kit.Add<Animator>(go, "Model");
		Kit.Fill(enemy, "defeatEffect", "grapplingLockedPosition");
		// The move, growl and attack sources get clips before the enemy runs.
		foreach (AudioSource source in new[] { enemy.audioMove, enemy.audioGrowl, enemy.audioAttack }) source.clip = new AudioClip();
		enemy.canGrapple = false;
		enemy.strength = 10;
		// The hit box sits 0.8 ahead at height 1 and carries the EnemyAttack tag that a damage
		// zone uses.
		Collider hit = Trigger<BoxCollider>(go, "HitBox", "EnemyAttack", new Vector3(0, 1, 0.8f));
		hit.gameObject.AddComponent<AbstractionDamageZone>();
		enemy.hitBoxes = new[] { hit };
		enemy.grappleTrigger = Trigger<BoxCollider>(go, "GrappleTrigger", "Grapple", new Vector3(0, 1, 0.8f));
		enemy.grappleTrigger.gameObject.AddComponent<AbstractionEnemyGrappleTrigger>().owner = enemy;
		// The special attack area is an event prompt with a 2 m radius, backed by its own event
		// core.
		SphereCollider special = Trigger<SphereCollider>(go, "SpecialAttack", "EventPrompt", Vector3.up);
		special.radius = 2f;
		enemy.specialAttackTrigger = special;
		special.gameObject.AddComponent<AbstractionEventCore>().eventCollider = special;
		special.gameObject.AddComponent<EventSpecialAttack>().eventPrompt = special.gameObject.AddComponent<EventInteractivePrompt>();
		return enemy;
	}

	public static AbstractionEnemy Enemy(Vector3 position, float yaw)
	{
		AbstractionEnemy enemy = null;
		StandIn.Build(() =>
		{
			enemy = Enemy(new GameObject("Enemy"));
			enemy.transform.position = position;
			enemy.transform.eulerAngles = new Vector3(0, yaw, 0);
		});
		return enemy;
	}

	public static T Trigger<T>(GameObject parent, string name, string tag, Vector3 position) where T : Collider
	{
		T collider = Kit.Add<T>(parent, name);
		collider.isTrigger = true;
		collider.gameObject.tag = tag;
		collider.transform.localPosition = position;
		return collider;
	}

	// A damage zone (a trap) as a child of its holder at position.
	public static AbstractionDamageZone DamageZone(Vector3 position, int power)
	{
		AbstractionDamageZone zone = null;
		StandIn.Build(() =>
		{
			GameObject holder = Kit.Object(null, "Trap");
			holder.transform.position = position + new Vector3(0, 0, 1);
			// The holder at position + (0, 0, 1) plus the local (0, 1, -1) puts the spikes at
			// position + (0, 1, 0), overlapping the player standing at position.
			zone = Trigger<BoxCollider>(holder, "Spikes", "EnemyAttack", new Vector3(0, 1, -1)).gameObject.AddComponent<AbstractionDamageZone>();
			zone.damagePower = power;
		});
		return zone;
	}
}

public class J21 : Scene
{
	[Fact]
	public void ADamageZoneHurtsAndAFatalHitEndsInTheGameOverRoom()
	{
		AbstractionGameManager manager = Game();
		PlayerBehaviour player = WorldRig.Room(Vector3.zero);
		AbstractionControllableActor actor = player.controllableActor;
		AbstractionDamageZone trap = WorldRig.DamageZone(Vector3.zero, 60);
		StandIn.Step();
		// A 60 trap takes health from 100 to 40. The player becomes invincible, loses input, and
		// is pushed along +z.
		Assert.Equal(40, actor.currentHealth);
		Assert.True(actor.invincible && player.inputLock);
		Assert.True(actor.recoilMomentum.z > 0f);
		Assert.Contains("TakeDamage", player.playerAnimator.triggers);
		StandIn.Run(3.5f);
		// Invincibility is over within 3.5 s.
		Assert.False(actor.invincible);
		trap.GetComponent<Collider>().enabled = false;
		StandIn.Step();
		// Switching the trap off for one step and back on makes the player enter it again.
		trap.GetComponent<Collider>().enabled = true;
		StandIn.Step();
		// 60 is more than the 40 left, so health stops at 0.
		Assert.Equal(0, actor.currentHealth);
		StandIn.Run(0.5f);
		Assert.True(player.playerAnimator.bools["Defeated"]);
		StandIn.Run(4f);
		// Input stays locked through the fade after the defeat.
		Assert.True(WorldRig.fade.fadeGroup.alpha > 0f && player.inputLock);
		StandIn.Run(2.5f);
		Assert.Equal("gameplayRebirthForest", manager.nextRoomToLoad);
		Assert.Contains("loadNextSceneEmpty", StandIn.LoadedScenes);
		// The default game over goes to gameplayRebirthForest through the empty loader scene, and
		// restores the saved health to 100.
		Assert.Equal(100, manager.storyGameCharacterData[0].currentHealth);
	}

	[Theory]
	[InlineData(0, 0, "gameplayRebirthForest", 0)]
	[InlineData(0, 1, "frontierFightersHub", 0)]
	[InlineData(1, 0, "gameplayZeroChapterInteriorHouseArnalt", 4)]
	[InlineData(2, 0, "gameplayTrailheadStart", 3)]
	public void DeathFollowsTheGameOverMode(int gameOverMode, int gameMode, string room, int spawnPoint)
	{
		AbstractionGameManager manager = Game();
		manager.gameMode = gameMode;
		manager.gameOverMode = gameOverMode;
		// Preset so that mode 2 can be seen keeping this room with spawn point 3.
		manager.nextRoomToLoad = "gameplayTrailheadStart";
		manager.gameItemPickupCondition[5] = 1;
		manager.SetSwitchStatusByName("ZCNotDefeated", true);
		AbstractionControllableActor actor = WorldRig.Room(Vector3.zero).controllableActor;
		manager.spawnPointID = 3;
		// 500 is fatal from full health.
		actor.ReceiveDamage(500, 0, 0f, 0, Vector3.zero);
		StandIn.Run(6.5f);
		Assert.Equal(room, manager.nextRoomToLoad);
		Assert.Equal(spawnPoint, manager.spawnPointID);
		// Only game over mode 1 clears ZCNotDefeated and resets pickup 5.
		Assert.Equal(gameOverMode != 1, manager.GetSwitchStatusByName("ZCNotDefeated"));
		Assert.Equal(gameOverMode == 1 ? 0 : 1, manager.gameItemPickupCondition[5]);
		Assert.Contains("loadNextSceneEmpty", StandIn.LoadedScenes);
	}

	[Fact]
	public void ATeleportRightAfterAHitStaysInvincibleThroughTheFade()
	{
		Game();
		AbstractionControllableActor actor = WorldRig.Room(Vector3.zero).controllableActor;
		actor.ReceiveDamage(10, 0, 0f, 0, Vector3.zero);
		StandIn.Run(2f);
		actor.TeleportToNewRoom();
		// The teleport comes 2 s after the hit. 1.8 s later, 3.8 s have passed, longer than the
		// 3.5 s after which invincibility ended above, yet it still holds.
		StandIn.Run(1.8f);
		Assert.True(actor.invincible);
	}
}
