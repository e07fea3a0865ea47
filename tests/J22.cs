using UnityEngine;
using Xunit;

public class J22 : Scene
{
	PlayerBehaviour player;
	AbstractionEnemy enemy;

	// An enemy standing in front of the player that always rolls the grapple charge.
	void Grappler()
	{
		Game();
		player = WorldRig.Room(Vector3.zero);
		enemy = WorldRig.Enemy(new Vector3(0, 0, 1.2f), 180f);
		enemy.autoAttackPlayer = true;
		enemy.canGrapple = true;
		enemy.attackDieRollSize = 1;
		enemy.runSpeed = enemy.walkSpeed = 0f;
	}

	/// <summary>
	/// The 1.2 m gap and zero speeds keep the enemy in grab range without it moving.
	/// </summary>
	[Fact]
	public void AnEnemyGrabsGrappleDamageTicksAndThreePressesBreakFree()
	{
		Grappler();
		StandIn.Run(2.1f);
		Assert.True(player.isGrappling && enemy.isGrappling);
		Assert.Same(enemy, player.controllableActor.grapplingEnemy);
		Assert.True(AbstractionGameManager.Instance.manager_topUI.grappleHUD.activeSelf);
		Assert.True(enemy.audioGrowl.isPlaying);
		StandIn.Run(1.6f);
		// One grapple damage tick of 10, from 100.
		Assert.Equal(90, player.controllableActor.currentHealth);
		Press("A");
		// ZL counts as a press too: two presses so far still leave the player held.
		Press("ZL");
		Assert.True(player.isGrappling);
		Press("A");
		Assert.False(player.isGrappling || enemy.isGrappling);
		Assert.False(enemy.audioGrowl.isPlaying);
		Assert.False(AbstractionGameManager.Instance.manager_topUI.grappleHUD.activeSelf);
		// Once free, no further ticks land.
		StandIn.Run(3f);
		Assert.Equal(90, player.controllableActor.currentHealth);
	}

	[Fact]
	public void AnInvinciblePlayerIsNotGrabbedAndEarlyPressesDoNotCount()
	{
		Grappler();
		player.controllableActor.invincible = true;
		StandIn.Run(2.1f);
		Assert.False(player.isGrappling);
		player.controllableActor.invincible = false;
		// The player is already inside the trigger, so it is switched off and on for a step to
		// make the player enter it again.
		enemy.grappleTrigger.enabled = false;
		StandIn.Step();
		enemy.grappleTrigger.enabled = true;
		StandIn.Step();
		Assert.True(player.isGrappling);
		Press("A");
		// A press made just after the grab builds no momentum.
		Assert.Equal(0f, player.grappleMomentum);
		StandIn.Run(4f);
		// Two ticks of 10 land because the early press did not count.
		Assert.Equal(80, player.controllableActor.currentHealth);
	}
}
