using UnityEngine;
using Xunit;

public class J23 : Scene
{
	PlayerBehaviour player;
	AbstractionEnemy enemy;

	// An idle enemy 6 m ahead of the player, its back turned.
	void Start()
	{
		// Fixed seed so random rolls repeat between runs.
		Random.InitState(23);
		Game();
		player = WorldRig.Room(Vector3.zero);
		enemy = WorldRig.Enemy(new Vector3(0, 0, 6), 0f);
		enemy.runSpeed = 2f;
		StandIn.Run(0.5f);
	}

	/// <summary>
	/// Moves for 0.1 s, then releases and lets 0.5 s pass. With crouch, B is held only while the
	/// stick is.
	/// </summary>
	void Walk(Vector2 stick, bool crouch = false)
	{
		ElrilioControlLayer layer = AbstractionGameManager.Instance.controlLayer;
		layer.ControlStickLeft = stick;
		if (crouch) layer.pushButtonB();
		StandIn.Run(0.1f);
		layer.ControlStickLeft = Vector2.zero;
		if (crouch) layer.releaseButtonB();
		StandIn.Run(0.5f);
	}

	[Fact]
	public void AWalkingPlayerIsHeardChasedAndHit()
	{
		Start();
		Assert.Null(enemy.targetActor);
		Walk(new Vector2(0, 1));
		Assert.Same(player.controllableActor, enemy.targetActor);
		Assert.Equal(2, enemy.behaviorMode);
		// Bounded at 1500 steps so a missed hit fails the assert below instead of hanging.
		for (int i = 0; i < 1500 && player.controllableActor.currentHealth == 100; i++) StandIn.Step();
		// One hit costs 20.
		Assert.Equal(80, player.controllableActor.currentHealth);
		Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < 2f);
		Assert.Contains("Attacking", enemy.animator.triggers);
		Assert.True(enemy.audioAttack.isPlaying && !enemy.audioGrowl.isPlaying);
		// Positive dot product: the enemy faces the player.
		Assert.True(Vector3.Dot(enemy.transform.forward, player.transform.position - enemy.transform.position) > 0f);
		// The target lost during the attack: once it has one again, the enemy attacks again.
		enemy.targetActor = null;
		StandIn.Run(9f);
		enemy.autoAttackPlayer = true;
		for (int i = 0; i < 1500 && player.controllableActor.currentHealth == 80; i++) StandIn.Step();
		Assert.Equal(60, player.controllableActor.currentHealth);
	}

	[Fact]
	public void AStillOrCrouchingPlayerIsNotHeardButAnAutoAttackerComesAnyway()
	{
		Start();
		// This one has no special attack prompt.
		enemy.specialAttackPrompt = null;
		enemy.specialAttackTrigger = null;
		StandIn.Run(1f);
		// Half stick while crouched makes no sound the enemy hears.
		Walk(new Vector2(0, 0.5f), true);
		Assert.Null(enemy.targetActor);
		Assert.Equal(0, enemy.behaviorMode);
		enemy.autoAttackPlayer = true;
		StandIn.Step();
		Assert.Same(player.controllableActor, enemy.targetActor);
		Vector3 start = enemy.transform.position;
		StandIn.Run(1f);
		// Moving toward the player at the origin lowers z.
		Assert.True(enemy.transform.position.z < start.z);
	}
}
