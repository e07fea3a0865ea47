/*
 * Fills a treasure chest's item pickup with a random reward at start, and clears the reward slot
 * once the chest opens. The slot's value in gameManager.EXModeReward picks the reward kind: 0
 * removes the object, while 1 and 2 change the item or skill roll. EXRewardDifficulty limits the
 * rolls.
 */
using UnityEngine;

public class AbstractionDynamicTreasure : MonoBehaviour {
	private AbstractionGameManager gameManager;
	private AbstractionCore core;
	public AbstractionEventCore treasureChest;
	public EventTreasureChest treasureChestEvent;
	public AbstractionEventCore itemEventCore;
	public int rewardTreasureID;
	private bool perfectScore;
	public GameObject rewardSign;

	// Use this for initialization
	void Start () {
		gameManager = AbstractionGameManager.Instance;
		core = AbstractionCore.Instance;
		if (gameManager.EXModeReward [rewardTreasureID] == 0) {
			// Destroy is deferred to the end of the frame, so SetRandomTreasure below still runs.
			Destroy(gameObject);
		}
		if (gameManager.EXModeReward [0] == 2 && gameManager.EXModeReward [1] == 2) {
			perfectScore = true;
		}
		SetRandomTreasure ();
	}
	
	// Update is called once per frame
	void Update () {
		if(treasureChestEvent!=null){
			// Zeroing the slot once the door may open keeps the reward from being granted again.
			if(treasureChestEvent.allowDoorOpen&&gameManager.EXModeReward[rewardTreasureID]!=0){
				gameManager.EXModeReward [rewardTreasureID] = 0;
				rewardSign.SetActive (false);
			}
		}
	}

	public void SetRandomTreasure(){
		// Integer Random.Range excludes its maximum, so rolls run from 1 to 54, and databaseItems
		// needs at least 55 entries.
		int xItemRoll = Mathf.RoundToInt(Random.Range (1, 55));
		int xSkillRoll = 0;
		if (xItemRoll == 38 || xItemRoll == 37 || xItemRoll == 36) {
			xItemRoll = 32;
		}
		//LevelUps or U-Reppers || SPECIFIC
		if(xItemRoll == 31 || xItemRoll == 30 || xItemRoll == 29 || xItemRoll == 28){xItemRoll = 2;}
		//Molotovs, Flash Boms, Cloak || SPECIFIC
		if(xItemRoll == 24 || xItemRoll == 25 || xItemRoll == 26 || xItemRoll == 27){xItemRoll = 3;}
		if(gameManager.EXModeReward[rewardTreasureID]==1){
			if(gameManager.EXRewardDifficulty<2){
				//Hyper, Stealth, Invincible U-MODS
				if(xItemRoll == 23 || xItemRoll == 22 || xItemRoll == 21 || xItemRoll == 20 || xItemRoll == 19 || xItemRoll == 18 || xItemRoll == 17){
					xItemRoll = xItemRoll - 7;
				}
				//Secret Skin Keys
				if(xItemRoll == 54 || xItemRoll == 55){
					// Only 54 can occur here, and it moves to 47.
					xItemRoll = xItemRoll - 7;
				}
			}
		} else if(gameManager.EXModeReward[rewardTreasureID]==2){
			// Every negative result clamps to 0, so 0 takes 16 of the outcomes, -15 through 0.
			xSkillRoll = Mathf.RoundToInt(Random.Range (-15, core.databaseSkills.Length));if(xSkillRoll<0){xSkillRoll = 0;}
			if(gameManager.EXRewardDifficulty<1){
				xSkillRoll = 0;
			}
		}
		// Rolls 0 to 4, then caps by difficulty: difficulty 0 gives 0, 1 allows at most 1, 2
		// allows at most 3, and anything higher keeps up to 4.
		int xStatBoostRoll = Mathf.RoundToInt(Random.Range (0, 5));
		if(gameManager.EXRewardDifficulty==0){
			xStatBoostRoll = 0;
		}
		if(gameManager.EXRewardDifficulty==1){
			if(xStatBoostRoll>1){
				xStatBoostRoll = 1;
			}
		}
		if(gameManager.EXRewardDifficulty==2){
			if(xStatBoostRoll>3){
				xStatBoostRoll = 3;
			}
		}

		itemEventCore.itemPickup = core.databaseItems[xItemRoll];
		itemEventCore.itemQuantity = core.databaseItems [xItemRoll].itemMaxStackSize;
		itemEventCore.attachedSkill = xSkillRoll;
		itemEventCore.boostedStatLevels = xStatBoostRoll;
		itemEventCore.RefreshItemPickupText();
	}
}
