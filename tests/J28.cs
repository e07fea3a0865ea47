using UnityEngine;
using Xunit;

public class J28 : Scene
{
	PlayerBehaviour player;
	AbstractionControllableActor Actor => player.controllableActor;

	void Start()
	{
		Game();
		player = WorldRig.Room(Vector3.zero);
	}

	// A radiation zone around the player: its damage collider, a radiation-type damage zone, pulses.
	static AbstractionRadiationZone Radiation(int power)
	{
		AbstractionRadiationZone zone = null;
		StandIn.Build(() =>
		{
			zone = new GameObject("RadiationZone").AddComponent<AbstractionRadiationZone>();
			// Tagged EnemyAttack so the player treats the pulse as an attack.
			zone.damageCollider = WorldRig.Trigger<BoxCollider>(zone.gameObject, "Pulse", "EnemyAttack", Vector3.up);
			AbstractionDamageZone damage = zone.damageCollider.gameObject.AddComponent<AbstractionDamageZone>();
			damage.isRadiationType = true;
			damage.damagePower = power;
		});
		return zone;
	}

	static void Walk(Vector2 stick, bool run, float seconds)
	{
		ElrilioControlLayer layer = AbstractionGameManager.Instance.controlLayer;
		layer.ControlStickLeft = stick;
		if (run) layer.pushButtonR();
		StandIn.Run(seconds);
		layer.ControlStickLeft = Vector2.zero;
		if (run) layer.releaseButtonR();
		StandIn.Step();
	}

	[Fact]
	public void RadiationPulsesInflictTheDrainAndGravelSwapsTheFootsteps()
	{
		Start();
		AbstractionRadiationZone zone = Radiation(5);
		// First pulse at about 2.5 s: 5 damage and status 1.
		StandIn.Run(2.6f);
		Assert.Equal(95, Actor.currentHealth);
		Assert.Equal(1, Actor.currentStatusCondition);
		StandIn.Run(0.3f);
		// The damage collider is off between pulses.
		Assert.False(zone.damageCollider.enabled);
		StandIn.Run(2.3f);
		// By 5.2 s only 1 more is lost: the drain, not a second hit of 5.
		Assert.Equal(94, Actor.currentHealth);

		AudioClip gravel = new AudioClip();
		StandIn.Build(() =>
		{
			BoxCollider ground = WorldRig.Trigger<BoxCollider>(null, "Gravel", "FootstepZone", new Vector3(0, 0, 3));
			ground.gameObject.AddComponent<AbstractionFootstepZone>().footstepSoundClip = gravel;
		});
		StandIn.Run(1.2f);
		// The gravel zone is 3 m ahead; 1.2 s of walking reaches it.
		Walk(new Vector2(0, 1), false, 1.2f);
		Assert.Same(gravel, Actor.footstepAudioSources[0].clip);
	}

	[Fact]
	public void RadiationReachesAnInvinciblePlayerAndDrainsNoFurtherThan10()
	{
		Start();
		Actor.invincible = true;
		Actor.currentHealth = 12;
		Radiation(5);
		StandIn.Run(2.6f);
		// Invincible: the pulse does no damage but still sets the status.
		Assert.Equal(new[] { 12, 1 }, new[] { Actor.currentHealth, Actor.currentStatusCondition });
		StandIn.Run(12f);
		// From 12 the drain stops at 10 however long it runs.
		Assert.Equal(10, Actor.currentHealth);
	}

	[Fact]
	public void RunningIsHeardFurtherThanWalking()
	{
		Start();
		// 13 m behind: a walk this far away goes unheard, a run does not.
		AbstractionEnemy enemy = WorldRig.Enemy(new Vector3(0, 0, -13), 0f);
		enemy.walkSpeed = enemy.runSpeed = 0f;
		StandIn.Run(0.2f);
		Walk(new Vector2(0, -1), false, 0.2f);
		Assert.Null(enemy.targetActor);
		Walk(new Vector2(0, 1), true, 0.2f);
		Assert.Same(Actor, enemy.targetActor);
	}
}
