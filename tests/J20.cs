using UnityEngine;
using Xunit;

public class J20 : Scene
{
	AbstractionGameManager manager;
	AbstractionControllableActor Actor => PlayerRig.actor;

	// The throwable (7 dynamite, 8 stone) x3 equipped as sub weapon from slot 0.
	void Start(int item)
	{
		manager = Game();
		PlayerRig.Save(0, item, 3).equipSubSlotID = 0;
		PlayerRig.Spawn(Vector3.zero);
	}

	static AbstractionEnemy StandingEnemy(float z)
	{
		AbstractionEnemy enemy = PlayerRig.Enemy(new Vector3(0, 0, z));
		enemy.walkSpeed = enemy.runSpeed = 0f;
		return enemy;
	}

	[Fact]
	public void DynamiteFliesAndBlowsUpTheEnemiesInTheBlastAfterTwoSeconds()
	{
		Start(7);
		AbstractionEnemy near = StandingEnemy(4f), far = StandingEnemy(12f);
		StandIn.Run(0.3f);
		PlayerRig.Press("ZL", 0.5f);
		AbstractionDynamiteProjectile dynamite = Object.FindObjectOfType<AbstractionDynamiteProjectile>();
		// Throwing uses one of the 3 dynamite.
		Assert.Equal(2, Actor.itemInInventoryQuantity[0]);
		Assert.Same(Actor, dynamite.owner);
		float z = dynamite.transform.position.z;
		StandIn.Run(1.5f);
		Assert.True(dynamite.transform.position.z > z + 2f);
		// After 2 s in flight it has not yet gone off.
		Assert.Equal(new[] { 100, 100 }, new[] { near.currentHealth, far.currentHealth });
		StandIn.Run(0.5f);
		Assert.True(dynamite.explosionCollider.enabled && !dynamite.allowRotation);
		// At 2.5 s it has exploded. The enemy 4 m away loses 30, and the one 12 m away is outside
		// the blast.
		Assert.Equal(new[] { 70, 100 }, new[] { near.currentHealth, far.currentHealth });
		StandIn.Run(1.5f);
		// The dynamite is destroyed by 4 s.
		Assert.True(dynamite == null);
	}

	// A stone hits the enemy it meets, lands, and is gone a second later.
	[Fact]
	public void AStoneHitsLandsAndGoes()
	{
		Start(8);
		AbstractionEnemy enemy = StandingEnemy(1.2f);
		PlayerRig.Press("ZL", 0.5f);
		AbstractionDynamiteProjectile stone = Object.FindObjectOfType<AbstractionDynamiteProjectile>();
		StandIn.Run(0.5f);
		// A stone deals 30 to an enemy 1.2 m away.
		Assert.Equal(70, enemy.currentHealth);
		Assert.True(stone.baseCollider.enabled && stone.allowRotation);
		StandIn.Run(0.5f);
		// Once it lands, its collider and rotation are switched off.
		Assert.False(stone.baseCollider.enabled || stone.allowRotation);
		StandIn.Run(1f);
		Assert.True(stone == null);
	}

	// With none left, ZL only clicks.
	[Fact]
	public void NoThrowWithoutAnyLeft()
	{
		Start(7);
		Actor.itemInInventoryQuantity[0] = 0;
		PlayerRig.Press("ZL", 0.6f);
		Assert.Null(Object.FindObjectOfType<AbstractionDynamiteProjectile>());
		// The empty sound plays instead of a throw.
		Assert.True(Actor.equippedWeaponSub.audioSourceEmpty.isPlaying);
	}
}
