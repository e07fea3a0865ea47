/*
 * Picks an item from the core item database for a loot drop. The ID starts as a uniform roll over
 * the whole database. Only when the game manager's team scavenger value is 0 can a coin flip
 * replace that ID with one from 0 to 9.
 */
using UnityEngine;

public class AbstractionGetRandomLootDrop : MonoBehaviour
{
    private AbstractionCore
        core;
    private AbstractionGameManager
        gameManager;

    public AbstractionEventCore eventCore;

    private void Start()
    {
        // Get Component Instances.
        core = AbstractionCore.Instance;
        gameManager = AbstractionGameManager.Instance;
    }

    private void Update()
    {
        
    }

    public DatabaseAbstractionInventoryItem GetRandomItem(int rewardLevel, int rewardQuality)
    {
        // The first database entry until the roll below picks one.
        DatabaseAbstractionInventoryItem selectedItem = core.databaseItems[0];

        // Random.Range with int arguments excludes max, so this gives 0 to Length - 1, e.g. 0 to
        // 49 for 50 entries; RoundToInt leaves the whole number unchanged.
        int selectedItemID = Mathf.RoundToInt(f: Random.Range(min: 0, max: core.databaseItems.Length));

        int rewardChance = 0;
        int rewardDecision = 0;

        if (gameManager.EXModeTeamScavenger == 0)
        {
            // Random.Range(0, 2) returns 0 or 1, so the branch below is taken one time in two.
            rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 2));

            if (rewardDecision == 1)
            {
                // Override the random decision.
                rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 10));
                // Range(0, 10) gives 0 to 9, so this path always picks one of the first ten
                // database entries and needs the database to hold at least ten.
                selectedItemID = rewardDecision;
            }
        }

        if (gameManager.EXModeTeamScavenger == 1)
        {
            rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 2));

            if (rewardDecision == 1)
            {
                // Override the random decision.
                rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 10));
            }
        }

        if (gameManager.EXModeTeamScavenger == 2)
        {
            rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 2));

            if (rewardDecision == 1)
            {
                // Override the random decision.
                rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 10));
            }
        }

        if (gameManager.EXModeTeamScavenger == 3)
        {
            rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 2));

            if (rewardDecision == 1)
            {
                // Override the random decision.
                rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 10));
            }
        }

        if (gameManager.EXModeTeamScavenger == 4)
        {
            rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 2));

            if (rewardDecision == 1)
            {
                // Override the random decision.
                rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 10));
            }
        }

        if (gameManager.EXModeTeamScavenger == 5)
        {
            rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 2));

            if (rewardDecision == 1)
            {
                // Override the random decision.
                rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 10));
            }
        }

        if (gameManager.EXModeTeamScavenger == 6)
        {
            rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 2));

            if (rewardDecision == 1)
            {
                // Override the random decision.
                rewardDecision = Mathf.RoundToInt(f: Random.Range(min: 0, max: 10));
            }
        }

        // The item is read here, after all the scavenger branches, from whichever ID is left.
        selectedItem = core.databaseItems[selectedItemID];
        return selectedItem;
    }
}
