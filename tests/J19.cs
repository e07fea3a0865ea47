using UnityEngine;
using Xunit;

public class J19 : Scene
{
	AbstractionGameManager manager;
	AbstractionControllableActor Actor => PlayerRig.actor;
	AbstractionEnemy enemy;

	// The knife equipped as sub weapon from slot 0; an enemy standing within reach, with a second
	// collider on its head.
	void Start(float enemyDistance = 1.2f)
	{
		manager = Game();
		PlayerRig.Save(0, 6, 1).equipSubSlotID = 0;
		PlayerRig.Spawn(Vector3.zero);
		enemy = PlayerRig.Enemy(new Vector3(0, 0, enemyDistance));
		enemy.walkSpeed = enemy.runSpeed = 0f;
		GameObject head = Kit.Object(enemy.gameObject, "Head");
		head.tag = "Enemy";
		head.transform.localPosition = new Vector3(0, 1.7f, 0);
		head.AddComponent<SphereCollider>().radius = 0.3f;
		StandIn.Run(0.3f);
	}

	Collider HitBox() { return Actor.equippedWeaponSub.GetComponentInChildren<BoxCollider>(); }

	[Fact]
	public void ZLSwingsTheKnifeAndHitsTheEnemyOncePerSwing()
	{
		Start();
		Assert.False(HitBox().enabled);
		PlayerRig.Press("ZL", 0.02f);
		Assert.True(PlayerRig.player.playerAnimator.triggers.Contains("Attack"));
		Assert.True(Actor.equippedWeaponSub.renderers[0].enabled);
		Assert.False(HitBox().enabled);
		StandIn.Run(0.2f);
		Assert.True(HitBox().enabled);
		Assert.Equal(90, enemy.currentHealth);
		StandIn.Run(0.3f);
		Assert.False(HitBox().enabled);
		Assert.Equal(90, enemy.currentHealth);
		StandIn.Run(0.1f);
		PlayerRig.Press("ZL", 0.5f);
		Assert.Equal(80, enemy.currentHealth);
	}

	// The gun stays locked for the knife's recycle time: a second ZL during the swing does nothing.
	[Fact]
	public void ASwingCannotBeRepeatedBeforeItsRecycleTime()
	{
		Start();
		PlayerRig.Press("ZL", 0.3f);
		PlayerRig.Press("ZL", 0.5f);
		Assert.Equal(90, enemy.currentHealth);
		Assert.False(PlayerRig.player.gunLock);
	}

	// A stream weapon (animation type 10) opens its hit box at the item's start delay for 0.12 s.
	[Fact]
	public void TheStreamHitBoxOpensAtTheItemsDelay()
	{
		Start(1.5f);
		PlayerRig.items[6].itemType = DatabaseAbstractionInventoryItem.itemCategory.MainWeapon;
		PlayerRig.items[6].itemAnimationType = 10;
		Actor.itemInInventoryQuantity[0] = 3;
		Actor.EquipWeaponMain(0);
		StandIn.Run(0.5f);
		PlayerRig.Hold("L");
		PlayerRig.Press("ZL", 0.1f);
		Collider stream = Actor.equippedWeaponMain.GetComponentInChildren<BoxCollider>();
		Assert.False(stream.enabled);
		StandIn.Run(0.12f);
		Assert.True(stream.enabled);
		StandIn.Run(0.12f);
		Assert.False(stream.enabled);
		Assert.Equal(new[] { 90, 2 }, new[] { enemy.currentHealth, Actor.itemInInventoryQuantity[0] });
	}
}
