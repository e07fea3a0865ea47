/*
 * Spawns the entries of possibleEnemiesToSpawn one at a time, in list order, retrying every
 * timeAttemptSpawn seconds. A spawn happens only while the EX-mode enemy count is below its
 * maximum and the player is near. The retry loop stops once every entry has spawned.
 */
using UnityEngine;

public class AbstractionEnemySpawnPoint : MonoBehaviour
{
	AbstractionCore core;
	AbstractionGameManager gameManager;
	public float timeAttemptSpawn = 4;
	public float minimumDistanceToActivateSpawn = 15;
	
	public GameObject[] possibleEnemiesToSpawn;
	private int currentEnemyPosition;
	
	// Use this for initialization
	void Start ()
	{
		Invoke("AttemptSpawnEnemy", timeAttemptSpawn);
		core = AbstractionCore.Instance;
		gameManager = AbstractionGameManager.Instance;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void AttemptSpawnEnemy()
	{
		if (currentEnemyPosition >= possibleEnemiesToSpawn.Length)
		{
			return;
		}
		if (possibleEnemiesToSpawn.Length > 0)
		{
			if (gameManager.EXModeCurrentEnemyCount < gameManager.EXModeMaximumEnemyCount)
			{
				if (gameManager.playerController != null)
				{
					float distance = (transform.position - gameManager.playerController.transform.position).sqrMagnitude;
					// The squared distance is divided by 10, so the default 15 allows a squared
					// distance up to 150, about 12.2 units.
					if ((distance/10) <= minimumDistanceToActivateSpawn)
					{
						if (currentEnemyPosition < possibleEnemiesToSpawn.Length)
						{
							GameObject spawnedEnemy = Instantiate(possibleEnemiesToSpawn[currentEnemyPosition]);
							spawnedEnemy.transform.position = transform.position;
							spawnedEnemy.transform.rotation = transform.rotation;
							currentEnemyPosition++;
						}
					}
				}
			}
		}
		if (currentEnemyPosition < possibleEnemiesToSpawn.Length)
		{
			Invoke("AttemptSpawnEnemy", timeAttemptSpawn);
		}
	}
}
