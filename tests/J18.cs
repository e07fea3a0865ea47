/*
 * Checks firing the pistol at an enemy that stands still 5 units ahead. Start equips the pistol
 * from slot 0 with the given rounds, adds the enemy with zero walk and run speed, and runs 0.3 s.
 * Aiming is done by holding L and firing by pressing ZL.
 */
using UnityEngine;
using Xunit;

public class J18 : Scene
{
	AbstractionGameManager manager;
	AbstractionControllableActor Actor => PlayerRig.actor;
	AbstractionEnemy enemy;

	// The pistol with the given rounds equipped from slot 0; an enemy that stands 5 m ahead.
	void Start(int rounds)
	{
		manager = Game();
		PlayerRig.Save(0, 4, rounds).equipMainSlotID = 0;
		PlayerRig.Spawn(Vector3.zero);
		enemy = PlayerRig.Enemy(new Vector3(0, 0, 5));
		enemy.walkSpeed = enemy.runSpeed = 0f;
		StandIn.Run(0.3f);
	}

	[Fact]
	public void AimingShowsTheLaserAndZLShootsTheEnemy()
	{
		Start(5);
		AbstractionWeapon pistol = Actor.equippedWeaponMain;
		Assert.False(pistol.renderers[0].enabled || pistol.laserSight.enabled);
		PlayerRig.Hold("L");
		StandIn.Run(0.1f);
		Assert.True(pistol.renderers[0].enabled && pistol.laserSight.enabled && pistol.laserRenderers[0].enabled);
		Assert.Same(enemy.transform, pistol.laserSight.hitInfo.transform);
		PlayerRig.Press("ZL");
		// One shot takes the enemy from 100 to 80, the rounds from 5 to 4 and shotsFired to 1, and
		// the recoil of 4 tips camAngleZ to -4.
		Assert.Equal(new[] { 80, 4, 1 }, new[] { enemy.currentHealth, Actor.itemInInventoryQuantity[0], manager.shotsFired });
		Assert.Equal("4", PlayerRig.menu.inventorySlots[0].itemQuantity.text);
		Assert.Equal(-4f, PlayerRig.player.cameraBehaviour.camAngleZ, 1);
		Assert.True(PlayerRig.player.gunLock && pistol.firingEffect.isPlaying);
		Assert.Same(Actor, enemy.targetActor);
		PlayerRig.Press("ZL");
		// Within the 0.5 s recycle time a second ZL fires nothing.
		Assert.Equal(4, Actor.itemInInventoryQuantity[0]);
		StandIn.Run(0.5f);
		PlayerRig.Press("ZL");
		// After the recycle time the next shot takes health to 60 and rounds to 3.
		Assert.Equal(new[] { 60, 3 }, new[] { enemy.currentHealth, Actor.itemInInventoryQuantity[0] });
		PlayerRig.Release("L");
		StandIn.Run(0.1f);
		Assert.False(pistol.renderers[0].enabled || pistol.laserSight.enabled);
	}

	[Fact]
	public void AnEmptyPistolClicksAndLocksTheGun()
	{
		Start(0);
		PlayerRig.Hold("L");
		StandIn.Run(0.1f);
		PlayerRig.Press("ZL", 0.02f);
		Assert.True(PlayerRig.player.gunLock && Actor.equippedWeaponMain.audioSourceEmpty.isPlaying);
		Assert.Equal(new[] { 100, 0 }, new[] { enemy.currentHealth, manager.shotsFired });
		StandIn.Run(0.3f);
		// With no rounds, ZL only plays the empty sound and locks the gun, and the lock has lifted
		// 0.3 s later.
		Assert.False(PlayerRig.player.gunLock);
	}

	// Without aiming, ZL swings the sub weapon; with no sub weapon nothing happens.
	[Fact]
	public void ZLWithoutAimingDoesNotFire()
	{
		Start(5);
		PlayerRig.Press("ZL");
		Assert.Equal(new[] { 100, 5 }, new[] { enemy.currentHealth, Actor.itemInInventoryQuantity[0] });
	}
}
