/*
 * Spawns EX mode enemies one at a time on a self-rescheduling Invoke loop and shows the live enemy
 * count in UI text. Start resets the game manager's current count, then after baseStartDelayTime
 * starts both the spawn loop and a two-second text refresh. Each spawn uses
 * currentEnemyGenerationCount to index both the prefab array and the spawn point array, so the two
 * arrays are read in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractionEXModeEnemyGenerator : MonoBehaviour
{
    public GameObject[] enemiesToGenerate;
    public Transform[] enemySpawnPoint;

    public float enemySpawnCheckTime = 9;

    private int currentEnemyGenerationCount;

    public float baseStartDelayTime = 6;

    public Text textEnemyMax;
    public Text textEnemyCurrent;

    private AbstractionGameManager
        gameManager;
    private AbstractionCore
        core;

    private void Start()
    {
        // Get Component Instances.
        gameManager = AbstractionGameManager.Instance;

        gameManager.EXModeCurrentEnemyCount = 0;
        textEnemyMax.text = gameManager.EXModeMaximumEnemyCount.ToString();

        // Schedule the first enemy spawn attempt.
        Invoke(methodName: "AttemptSpawnNewEnemy", baseStartDelayTime);

        InvokeRepeating(methodName: "RefreshEnemyCountText", baseStartDelayTime, repeatRate: 2);
    }

    private void Update()
    {
    }
    
    private void RefreshEnemyCountText()
    {
        if (!textEnemyCurrent.text.Equals(obj: gameManager.EXModeCurrentEnemyCount))
        {
            textEnemyCurrent.text = gameManager.EXModeCurrentEnemyCount.ToString();
        }
    }

    private void AttemptSpawnNewEnemy()
    {
        // Returns without rescheduling, so the spawn loop stops for good once as many enemies have
        // been spawned as the KO target.
        if (currentEnemyGenerationCount >= gameManager.EXModeEnemyKOCountTarget) return;

        if (gameManager.EXModeCurrentEnemyCount < gameManager.EXModeMaximumEnemyCount)
        {
            // When either array has run out of entries nothing spawns, but the check is still
            // rescheduled below.
            if (enemiesToGenerate.Length > currentEnemyGenerationCount &&
                enemySpawnPoint.Length > currentEnemyGenerationCount)
            {
                GameObject newEnemy =
                    Instantiate(original: enemiesToGenerate[currentEnemyGenerationCount]);

                // Setting Enemy position and rotation.
                newEnemy.transform.position = enemySpawnPoint[currentEnemyGenerationCount].transform.position;
                newEnemy.transform.rotation = enemySpawnPoint[currentEnemyGenerationCount].transform.rotation;


                currentEnemyGenerationCount++;
            }

            // Methods are scheduled by their name string, so renaming AttemptSpawnNewEnemy would
            // silently stop the loop.
            Invoke(methodName: "AttemptSpawnNewEnemy", time: enemySpawnCheckTime);
        }
        else
        {
            // The field is full, so it retries sooner: with the default check time of 9, the retry
            // comes after 6 seconds.
            Invoke(methodName: "AttemptSpawnNewEnemy", time: enemySpawnCheckTime - 3);
        }
    }
}
