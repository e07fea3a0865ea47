/*
 * A component kept across scene loads that holds game-wide state: mode, character, currencies,
 * EX-mission counters, item boxes, unlock flags and a named switch table used for story progress.
 * Awake registers the instance, scales the screen resolution, allocates the per-character save
 * records, unlocks every character and fills the switch names. Other scripts reach it through
 * Instance and read and write its public fields directly. Scene changes go through LoadNextLevel,
 * which records the target room for the loader scene. Switches are found by a linear search of the
 * name table, and the entry at the matching index of gameSwitchCondition holds 1 when set and 0
 * when clear.
 */
using UnityEngine;

public class AbstractionGameManager : MonoBehaviour {
	/// <summary>
	/// Backing field for Instance, assigned in Awake or when Instance creates a new object.
	/// </summary>
	private static AbstractionGameManager gameManager;

    /// <summary>
    /// Scene name read by AbstractionSceneLoader after LoadNextLevel switches to the loader scene;
    /// AbstractionOutfitChanger also writes it directly.
    /// </summary>
    public string nextRoomToLoad;

    public AudioSource musicPlayer;
    public AbstractionMainUITop manager_topUI;

    public bool displayCinematicBars;
    public bool lockPlayerInput;

    public Camera touchScreenCamera;
    public Camera touchScreenUICamera;

    public PlayerBehaviour playerController;
    public AbstractionControllableActor playerActor;
    public PlayerBehaviour playerController2;
    public AbstractionControllableActor playerActor2;

    public AbstractionFadeTransitionManager fadeManager;

    /// <summary>
    /// Also selects which item box AbstractionInventoryStorage reads: 0 uses the itemBoxItem
    /// arrays, 1 uses the itemBoxEX arrays.
    /// </summary>
    public int gameMode; //story = 0 ; extra = 1
    public int gameOverMode;

    public int currentCharacterID;
    public int spawnPointID;

    /// <summary>
    /// Indexed by character ID; AbstractionOutfitChanger stores the chosen outfit slot (0 to 3)
    /// here.
    /// </summary>
    public int[] currentCharacterCostumeID;

    public AbstractionEffectsPoolManager effectsPool;

    public string newRoomName;

    public bool paused;

	//currencies
	public int currencyMainPrimary;
	public int currencyMainSecondary;
	public int currencyEXPrimary;
	public int currencyEXSecondary;

    public int currencyUpgradeParts1;
    public int currencyUpgradeParts2;
    public int currencyUpgradeParts3;
    public int currencyUpgradeParts4;
    public int currencyUpgradeParts5;
    public int currencyUpgradeParts6;

	public int EXModeEnemyKOCountTarget;
	public int EXModeEnemyKOCountCurrent;
	public int EXModeDamageTakenTarget;
	public int EXModeKOsBySpecialAttackTarget;
	public int EXModeDamageTakenCurrent;
	public int EXModeKOsBySpecialAttackCurrent;
	public int EXModeMedallionsTarget;
	public int EXModeMedallionsCurrent;
	
	
	public int EXModeCurrentEnemyCount;
	public int EXModeMaximumEnemyCount = 3;
	

	public int EXModeGainedEXP;
	public int EXModeGainedMoney;

	//Savable Data
	public int[] gameSwitchCondition = new int[200];
    public int[] gameItemPickupCondition = new int[200];
    /// <summary>
    /// Names for the gameSwitchCondition entries at the same index; SetSwitchNames reallocates both
    /// tables in Awake, so these initializers are replaced.
    /// </summary>
    public string[] gameSwitchNames = new string[200];

	/// <summary>
	/// Awake replaces both 14-slot initializers with 12-slot arrays and fills every slot with a new
	/// SavableCharacterData.
	/// </summary>
	public SavableCharacterData[] storyGameCharacterData = new SavableCharacterData[14];
	public SavableCharacterData[] extraGameCharacterData = new SavableCharacterData[14];
	
	/// <summary>
	/// Story-mode item box: nine parallel 36-entry arrays, so slot i is described by element i of
	/// each array; AbstractionInventoryStorage shows an item ID of 0 as an empty slot.
	/// </summary>
	public int[] itemBoxItemID = new int[36];
	public int[] itemBoxItemQuantity = new int[36];
	public int[] itemBoxItemLevel1 = new int[36];
	public int[] itemBoxItemLevel2 = new int[36];
	public int[] itemBoxItemLevel3 = new int[36];
	public int[] itemBoxItemLevel4 = new int[36];
	public int[] itemBoxItemLevel5 = new int[36];
	public int[] itemBoxItemLevel6 = new int[36];
	public int[] itemBoxItemAttachedSkill = new int[36];

	/// <summary>
	/// EX-mode counterpart of the story item box, with 80 parallel entries.
	/// </summary>
	public int[] itemBoxEXItemID = new int[80];
	public int[] itemBoxEXItemQuantity = new int[80];
	public int[] itemBoxEXItemLevel1 = new int[80];
	public int[] itemBoxEXItemLevel2 = new int[80];
	public int[] itemBoxEXItemLevel3 = new int[80];
	public int[] itemBoxEXItemLevel4 = new int[80];
	public int[] itemBoxEXItemLevel5 = new int[80];
	public int[] itemBoxEXItemLevel6 = new int[80];
	public int[] itemBoxEXItemAttachedSkill = new int[80];

    public int[] itemSkillLinkID = new int[100];

	/// <summary>
	/// Awake sets every entry to 1; AbstractionOutfitChanger checks the outfit flags for a value of
	/// exactly 1, indexed by character ID.
	/// </summary>
	public int[] characterUnlocked = new int[12];
	public int[] characterOutfit1Unlocked = new int[12];
	public int[] characterOutfit2Unlocked = new int[12];
    public int[] characterOutfit3Unlocked = new int[12];
    public int[] unlockedLinkContent = new int[12];
	
	public int[] EXEasyUnlock = new int[30];
	public int[] EXNormalUnlock = new int[30];
	public int[] EXHardUnlock = new int[30];
	public int[] EXSpecialUnlock = new int[30];
	public int[] EXEasyScore = new int[30];
	public int[] EXNormalScore = new int[30];
	public int[] EXHardScore = new int[30];
	public int[] EXSpecialScore = new int[30];

	
	public int EXSelectedDifficulty;
	public int EXSelectedMissionID;

	public int[] EXTeamMember1 = new int[15];
	public int[] EXTeamMember2 = new int[15];
	public int EXModeTeamScavenger = -1;
	public int EXModeTeamSupport = -1;

	public int EXModeSelectedCharacter;

	public int[] EXModeReward = new int[2];
	public int EXRewardDifficulty;

    public int shotsFired;

    public int bagEquipped;
    public int touchUIUsageMode = 1;

    public ElrilioControlLayer controlLayer;

    /// <summary>
    /// Searches the loaded scenes for managers on every access. If any exist it returns the stored
    /// reference; otherwise it creates a new GameObject carrying this component, whose Awake makes
    /// it the stored instance.
    /// </summary>
    public static AbstractionGameManager Instance
    {
        get
        {
            AbstractionGameManager[] manager = FindObjectsOfType<AbstractionGameManager>();

            if (manager.Length > 0)
            {
                return gameManager;
            }
            else
            {
                if (gameManager == null)
                {
                    gameManager = new GameObject("AbstractionGameManager").AddComponent<AbstractionGameManager>();
                }

                return gameManager;
            }
        }
    }
    void Awake()
    {
        // Stored first so later lookups through Instance return this object.
        gameManager = this;

        storyGameCharacterData = new SavableCharacterData[12];
        extraGameCharacterData = new SavableCharacterData[12];

        // Renders at 40% of the current screen size, full screen, with a 30 Hz refresh rate; for
        // example 1920x1080 becomes 768x432.
        float res_width = Screen.width;
        float res_height = Screen.height;

        res_width = res_width * 0.4f;
        res_height = res_height * 0.4f;
        
        Screen.SetResolution(Mathf.RoundToInt(res_width), Mathf.RoundToInt(res_height), true, 30);

        for (int i = 0; i < storyGameCharacterData.Length; i++)
        {
            storyGameCharacterData[i] = new SavableCharacterData();
            extraGameCharacterData[i] = new SavableCharacterData();
        }

        // The component, its GameObject and the music source (when assigned) persist across scene
        // loads, so state and music carry on between rooms.
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(gameObject);
        if (musicPlayer != null)
        {
            DontDestroyOnLoad(musicPlayer);
        }

        // Every character starts unlocked.
        for (int c = 0; c < characterUnlocked.Length; c++)
        {
            characterUnlocked[c] = 1;
        }

        SetSwitchNames();
    }
    /// <summary>
    /// Records the destination and switches to the loader scene rather than loading the room
    /// directly; the loader reads nextRoomToLoad and performs the actual load.
    /// </summary>
    public void LoadNextLevel(string inNewLevel)
    {   
        nextRoomToLoad = inNewLevel;
        Application.LoadLevel("sceneLoader");
    }
    public void PlayBGM()
    {

    }
	/// <summary>
	/// Linear search by exact name. It returns the index of the first match, or
	/// gameSwitchNames.Length (200 after SetSwitchNames) when nothing matches, which is one past
	/// the last valid index.
	/// </summary>
	public int GetSwitchIDByName (string inName)
	{
		int curCheck = 0;

		bool foundID = false;

		while (curCheck < gameSwitchNames.Length && !foundID)
		{
			if (gameSwitchNames[curCheck].Equals(inName))
			{
				foundID = true;
			}
			
			if (!foundID)
			{
				curCheck ++;
			}
		}

		return curCheck;
	}
	
	/// <summary>
	/// Uses the same search as GetSwitchIDByName. An unknown name yields false, and a known one is
	/// true only when its condition is exactly 1.
	/// </summary>
	public bool GetSwitchStatusByName (string inName)
	{
		int curCheck = 0;

		bool foundID = false;
		bool returnStatus = false;

		while (curCheck < gameSwitchNames.Length && !foundID)
		{
			if (gameSwitchNames[curCheck].Equals(inName))
			{
				foundID = true;
			}
			
			if (!foundID)
			{
				curCheck ++;
			}
		}

		if (foundID)
		{
			if (gameSwitchCondition[curCheck] == 1)
			{
				returnStatus = true;
			}
		}

		return returnStatus;
	}
	
	/// <summary>
	/// Stores 1 or 0 for the named switch; an unknown name leaves every switch unchanged.
	/// </summary>
	public void SetSwitchStatusByName (string inName, bool inStatus)
	{
		int curCheck = 0;
		
		bool foundID = false;
		
		while (curCheck < gameSwitchNames.Length && !foundID)
		{
			if (gameSwitchNames[curCheck].Equals(inName))
			{
				foundID = true;
			}
			
			if (!foundID)
			{
				curCheck ++;
			}
		}
		
		if (foundID)
		{
			if (inStatus)
			{
				gameSwitchCondition[curCheck] = 1;
			}
			else
			{
				gameSwitchCondition[curCheck] = 0;
			}
		}
	}
	/// <summary>
	/// Allocates fresh 200-slot name and condition tables, so every switch starts cleared, then
	/// names the first 24 indices.
	/// </summary>
	private void SetSwitchNames()
	{
		gameSwitchNames = new string[200];
		gameSwitchCondition = new int[200];

		// Unused names are set to string.Empty so the searches can call Equals on every entry
		// without reaching a null element.
		for (int s = 0; s < 200; s ++)
		{
			gameSwitchNames[s] = string.Empty;
		}

        gameSwitchNames[0] = "start game";
        gameSwitchNames[1] = "intro talk to ronnie";
        gameSwitchNames[2] = "collectWaterFromTruck";
        gameSwitchNames[3] = "ronnie finds box";
        gameSwitchNames[4] = "get grandpas letter";
        gameSwitchNames[5] = "kevin inspects ranger station";
        gameSwitchNames[6] = "register camping";
        gameSwitchNames[7] = "open grandpas box 1";
        gameSwitchNames[8] = "looked for rangers";
        gameSwitchNames[9] = "kevin suspicious no rangers";
        gameSwitchNames[10] = "kevin thanks registration";
        gameSwitchNames[11] = "ronnie checks grandpa box 1";
        gameSwitchNames[12] = "kevin checks gear";
        gameSwitchNames[13] = "get gear";
        gameSwitchNames[14] = "intro talk to kevin";
        gameSwitchNames[15] = "ZCNotDefeated";
        gameSwitchNames[16] = "startZeroChapterDialogue";
        gameSwitchNames[17] = "ZCpickedUpHogansDrink";
        gameSwitchNames[18] = "ZChouseBlackedOut";
        gameSwitchNames[19] = "ZCgeneratorStarted";
        gameSwitchNames[20] = "ZCfirstSighting";
        gameSwitchNames[21] = "ZCsecondSighting";
        gameSwitchNames[22] = "ZCgaveMysteriousCube";
        gameSwitchNames[23] = "ZCtalkedAboutBud";
	
	}

	/// <summary>
	/// True when the item ID sits in the player's main, sub or emergency equipment slot (where -1
	/// marks an empty slot), or when the actor's event item is the database entry for this ID.
	/// False when no player actor is assigned.
	/// </summary>
	public bool CheckItemIsEquipped(int inItemID)
	{
		bool returnInfo = false;

		if (playerActor != null && ((playerActor.equipMainSlotID != -1 && playerActor.itemInInventoryID[playerActor.equipMainSlotID] == inItemID) ||
			(playerActor.equipSubSlotID != -1 && playerActor.itemInInventoryID[playerActor.equipSubSlotID] == inItemID) ||
			(playerActor.equipEmergencySlotID != -1 && playerActor.itemInInventoryID[playerActor.equipEmergencySlotID] == inItemID) ||
			playerActor.eventItemBeingUsed == AbstractionCore.Instance.databaseItems[inItemID]))
		{
			returnInfo = true;
		}

		return returnInfo;
	}

    /// <summary>
    /// Restarts playback only when the clip changes, so a repeat call with the clip already playing
    /// lets the track continue uninterrupted.
    /// </summary>
    public void PlayMusic(AudioClip inAudio)
    {
		if (musicPlayer.clip != inAudio)
		{
			musicPlayer.Stop();

			musicPlayer.clip = inAudio;
        	musicPlayer.Play();
		}
    }
    public void StopMusic()
    {
        musicPlayer.Stop();
    }
    /// <summary>
    /// Only type 0 plays an effect, a flesh hit taken from the pool; any other type does nothing.
    /// </summary>
    public void PlayEffect(Vector3 inPosition, Quaternion inRotation, int effectType)
    {
        if (effectType == 0)
        {
            effectsPool.playFleshHitEffect(inPosition, inRotation);
        }
        if (effectType == 1)
        {
        }
    }
    public void SetCharacterDataFromInstance(int inCharacterSlot,AbstractionControllableActor inCharacter)
    {
        if (gameManager.gameMode == 0)
        {

        }
        else if (gameManager.gameMode == 1)
        {

        }
    }

	/// <summary>
	/// Clears the EX-mission target and progress counters; enemy counts, gained EXP and gained
	/// money are left as they are.
	/// </summary>
	public void ResetEXModeData()
	{
		EXModeEnemyKOCountTarget = 0;
		EXModeEnemyKOCountCurrent = 0;
		EXModeDamageTakenTarget = 0;
		EXModeKOsBySpecialAttackTarget = 0;
		EXModeDamageTakenCurrent = 0;
		EXModeKOsBySpecialAttackCurrent = 0;
		EXModeMedallionsTarget = 0;
		EXModeMedallionsCurrent = 0;
	}
}
