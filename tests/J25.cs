using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J25 : Scene
{
	AbstractionGameManager manager;

	/// <summary>
	/// Zero speeds keep spawned enemies on their spawn point for the position checks.
	/// </summary>
	GameObject[] Prefabs(int count)
	{
		GameObject[] prefabs = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			prefabs[i] = StandIn.Prefab("Zombie" + i);
			WorldRig.Enemy(prefabs[i]).walkSpeed = 0f;
			prefabs[i].GetComponent<AbstractionEnemy>().runSpeed = 0f;
		}
		return prefabs;
	}

	void Start()
	{
		manager = Game();
		manager.gameMode = 1;
		WorldRig.Room(Vector3.zero);
		// Defeats in EX mode drop money loaded from this path.
		StandIn.RegisterResource("PropPrefabs/eventMoneyPickup", StandIn.Prefab("eventMoneyPickup"));
	}

	static int Enemies() { return Object.FindObjectsOfType<AbstractionEnemy>().Length; }

	[Fact]
	public void TheGeneratorSpawnsAWaveUpToTheTargetAndCountsItOnTheHUD()
	{
		Start();
		// Three prefabs but a KO target of 2.
		manager.EXModeEnemyKOCountTarget = 2;
		AbstractionEXModeEnemyGenerator generator = null;
		StandIn.Build(() =>
		{
			generator = Kit.Fill(new GameObject("Generator").AddComponent<AbstractionEXModeEnemyGenerator>());
			generator.enemiesToGenerate = Prefabs(3);
			generator.enemySpawnPoint = new[] { Kit.Object(null, "P0").transform, Kit.Object(null, "P1").transform, Kit.Object(null, "P2").transform };
			generator.enemySpawnPoint[1].position = new Vector3(4, 0, 4);
		});
		StandIn.Run(6.1f);
		Assert.Equal("3", generator.textEnemyMax.text);
		Assert.Equal(1, Enemies());
		StandIn.Run(2f);
		Assert.Equal("1", generator.textEnemyCurrent.text);
		StandIn.Run(9f);
		Assert.Equal(2, Enemies());
		Assert.Equal(new Vector3(4, 0, 4), Object.FindObjectsOfType<AbstractionEnemy>()[1].transform.position);
		StandIn.Run(1f);
		Assert.Equal("2", generator.textEnemyCurrent.text);
		// After another 20 s the count is still 2.
		StandIn.Run(20f);
		Assert.Equal(2, Enemies());
	}

	[Fact]
	public void ASpawnPointSpawnsItsListInOrderNearThePlayerAndBelowTheMaximum()
	{
		Start();
		// With a maximum of 1, a second spawn waits for the first enemy's defeat.
		manager.EXModeMaximumEnemyCount = 1;
		AbstractionEnemySpawnPoint near = null, far = null;
		StandIn.Build(() =>
		{
			near = new GameObject("Near").AddComponent<AbstractionEnemySpawnPoint>();
			// 8 m from the player; the far point at 20 m is never used.
			near.transform.position = new Vector3(0, 0, 8);
			near.possibleEnemiesToSpawn = Prefabs(2);
			far = new GameObject("Far").AddComponent<AbstractionEnemySpawnPoint>();
			far.transform.position = new Vector3(0, 0, 20);
			far.possibleEnemiesToSpawn = Prefabs(1);
		});
		StandIn.Run(4.1f);
		Assert.Equal(1, Enemies());
		Assert.Equal(new Vector3(0, 0, 8), Object.FindObjectOfType<AbstractionEnemy>().transform.position);
		StandIn.Run(8f);
		Assert.Equal(1, Enemies());
		Object.FindObjectOfType<AbstractionEnemy>().AcceptDamage(500, 0, 0f, 0, Vector3.zero, 0);
		StandIn.Run(4f);
		// The near point's list moves on to its second prefab.
		Assert.Equal("Zombie1(Clone)", Object.FindObjectOfType<AbstractionEnemy>().name);
	}
}
