/*
 * Runs one player character: its health, stats, per-slot inventory arrays and three equip roles.
 * It spawns and hides weapon objects, takes hits and grapples from trigger colliders, blends hand
 * IK toward weapon grip points, and moves between rooms. Start resolves singletons and components,
 * registers the primary character with the game manager, and loads the saved record for
 * characterDatabaseStatsID from the game manager's story or extra arrays (gameMode 0 or 1). Most
 * timed behaviour uses Invoke and CancelInvoke by method name, on this component and on
 * PlayerBehaviour, so a newer timer replaces a pending one of the same name. Leaving a room, by
 * teleport or after death, fades out, writes the character back with ApplyCharacterDataToGameData
 * and loads an intermediate scene.
 */
using Generics.Dynamics;
using UnityEngine;
using UnityEngine.SceneManagement;

//player things go here.

public class AbstractionControllableActor : MonoBehaviour
{
	/// <summary>
	/// Cached in Start from the singleton; Update reads it before anything else, so Start must have
	/// run first.
	/// </summary>
	AbstractionGameManager gameManager;
	public AbstractionCore core;
	public PlayerBehaviour playerBehaviour;
	/// <summary>
	/// Also the index into storyGameCharacterData or extraGameCharacterData used by the load and
	/// save methods.
	/// </summary>
	[Tooltip("The character ID in the database from which to grab level up, items, condition, and health")] public int characterDatabaseStatsID;
	/// <summary>
	/// When set, Start stores this actor in gameManager.playerActor.
	/// </summary>
	public bool isPrimaryCharacter;

	//stuff for visible UI and prompts for interaction
	public EventInteractivePrompt currentPromptInFocus;
	public AbstractionMainUITop uiTop;
	public AbstractionMainUIBottom uiBottom;
	public CameraOverrideZone currentCameraOverrideZone;
	public GameObject weaponHolderMelee;
	public GameObject weaponHolderEmergency;

	//MUY IMPORTANTE
	public int inventorySize = 12;

	//GAME STATS
	[Space(10)] [Header("Character Stats")] [Space(10)]
	public int maxHealth;
	public int currentHealth;
	/// <summary>
	/// Radiation damage zones set this to 1 in OnTriggerEnter. ProcessConditionRadiation drains
	/// health only while it is 1, and nothing in this class sets it back.
	/// </summary>
	public int currentStatusCondition; //1: Radiation
	/// <summary>
	/// Index into skillEquipped that RefreshEquippedSkills forces on; 0 means no skill is forced.
	/// </summary>
	public int permanentSkill;

	/// <summary>
	/// The GetCalculated getters return these unchanged as floats, except grapple power, which is
	/// scaled there.
	/// </summary>
	[Range(10, 250)] public int statsGunPower = 100;
	[Range(10, 250)] public int statsGunStability = 100;
	[Range(10, 250)] public int statsMeleePower = 100;
	[Range(10, 250)] public int statsGrapplePower = 100;
	[Range(10, 250)] public int statsReloadSpeed = 100;
	[Range(10, 250)] public int statsAgility = 100;

	[Header("Sound Movement Range")] [Range(0, 30)] public int soundRangeRun = 14;
	[Range(0, 30)] public int soundRangeWalk = 10;
	[Range(0, 30)] public int soundRangeCrawl = 3;


	[Space(10)]
	private float boostFirearm; //not used yet
	private float boostMelee;   //not used yet
	private float boostEmergencyPower;  //not used yet
	private float boostEscapePower;	//not used yet
	public int specialCondition;
	public int specialConditionCountdown;



	[Space(10)]
	[Header("Special Attack")]
	public string specialAttackName = "Kick";   //not implemented
	public int specialAttackPower = 5;	  //power
	public float specialAttackInvincibleTime = 2.0f;    //how long you can't take damage
	public float specialAttackHitboxWindupTime = 1.0f;	//when the attack will be applied
	public float specialAttackHitboxLifespan = 0.5f;	//how long the hitbox lasts
	public float specialAttackAnimationDuration = 2f; //how long the character will be locked out of moving
	
	/// <summary>
	/// The item arrays below are parallel: index i of each describes inventory slot i, and an ID of
	/// 0 marks the slot as empty. Every method that fills, clears, swaps or stores a slot writes
	/// all nine arrays together, and the load and save methods copy them all, so a new per-slot
	/// array must be added at each of those places.
	/// </summary>
	[Space(10)][Header("Inventory Data")][Space(10)]
	public int[] itemInInventoryID = new int[15];
	public int[] itemInInventoryQuantity = new int[15];
	//five extra levels that unlock as you level up an item?
	[Tooltip("POWER")] public int[] itemInInventoryLevel1 = new int[15];
	[Tooltip("CAPACITY")] public int[] itemInInventoryLevel2 = new int[15];
	[Tooltip("RECYCLE TIME")] public int[] itemInInventoryLevel3 = new int[15];
	[Tooltip("EXTRA: PIERCING, CRTICAL, FORCE")] public int[] itemInInventoryLevel4 = new int[15];
	[Tooltip("")] public int[] itemInInventoryLevel5 = new int[15];
	[Tooltip("")] public int[] itemInInventoryLevel6 = new int[15];
	//for now, only one skill can be attached per item
	[Tooltip("EXTRA SKILL ATTACHED")] public int[] itemInInventoryAttachedSkill = new int[15];

	/// <summary>
	/// Inventory slot holding the item for each equip role, or -1 for none. SwapInventorySpots
	/// keeps them on the moved item, and SetCharacterDataFromGameData re-equips any that are not
	/// -1.
	/// </summary>
	public int equipMainSlotID = -1;
	public int equipSubSlotID = -1;
	public int equipEmergencySlotID = -1;

	//can equip on item change? Or maybe per save file
	public int[] skillLinkEquippedID = new int[25]; //not implemented yet

	public GameObject weaponRight;
	public GameObject weaponLeft;

	/// <summary>
	/// Live weapon instances spawned by the Equip methods under weaponRight; each holds its owner
	/// and slotInInventory.
	/// </summary>
	public AbstractionWeapon equippedWeaponMain;
	public AbstractionWeapon equippedWeaponSub;
	public AbstractionWeapon equippedWeaponEmergency;

	/// <summary>
	/// While true, ReceiveDamage ignores hits and OnTriggerEnter skips grapples; ReceiveDamage sets
	/// it and clears it through the EndInvincibility timer.
	/// </summary>
	public bool invincible;
	public bool isInEmergency;
	/// <summary>
	/// Set by ReceiveDamage to the recoil direction times force * 2.5 and zeroed by
	/// EndRecoilMomentum after force * 0.1 seconds.
	/// </summary>
	public Vector3 recoilMomentum;
	/// <summary>
	/// Set by SetIsFighting and cleared when its EndIsFighting timer fires.
	/// </summary>
	public bool isFighting;
	public bool isMeleeFighting;


	//IK Handlers. Each manage the position and rotation of the hand, so they remain in contact with the weapon handle.
	[Space(10)]
	[Header("IK HANDLERS")]
	public Transform IKHandleHandLeft;
	public Transform IKHandleHandRight;

	public Transform IKContainerBody;
	public Transform IKContainerHandLeft;
	public Transform IKContainerHandRight;

	//left hand reach, right hand reach
	public Transform[] IKPositionNeutral;
	public Transform[] IKPositionPistol1Hands;
	public Transform[] IKPositionPistol2Hands;
	public Transform[] IKPositionPistol3Hands;
	public Transform[] IKPositionShotgun1Hands;
	public Transform[] IKPositionRifle1Hands;
	public Transform[] IKPositionSMGHands;
	public Transform[] IKPositionRPGHands;	//RPG is 2 Handed

	/// <summary>
	/// Index 0 is the left-hand target and 1 the right. ProcessHandIKHandling moves
	/// IKHandleHandLeft and IKHandleHandRight toward them, and a null entry leaves that hand where
	/// it is.
	/// </summary>
	public Transform[] IKCurrentTarget = new Transform[2];
	/// <summary>
	/// Starts at -1 so the SetNewIKHandlerMode(0) call from Start is not skipped as a repeat of the
	/// current mode.
	/// </summary>
	private int currentIKMode = -1;	//shortcut to see if IK handle mode has changed
	public InverseKinematics inverseKinematics;

	//this will help us determine if the IK should be active
	private float handIKWeight = 0f;
	/// <summary>
	/// Set by SetNewIKHandlerMode and cleared by DisableInverseKinematics. ProcessHandWeight eases
	/// handIKWeight toward 1 while it is set and toward 0 otherwise.
	/// </summary>
	private bool allowHandIK = false;

	//other sound and audio stuff
	public AudioSource[] footstepAudioSources;
	public AudioSource grappleDamageAudio;

	/// <summary>
	/// UseKeyItem sets eventItemBeingUsed on every call, but sets this flag only when a prompt is
	/// in focus.
	/// </summary>
	public bool isUsingItemOnEvent;
	public DatabaseAbstractionInventoryItem eventItemBeingUsed;

	//system stuff
	AbstractionFadeTransitionManager fadeManager;
	string nextRoom;

	//level up upgrades for certain stats.
	public int characterStatLevelHP;
	public int characterStatLevelGunPower;
	public int characterStatLevelGunAiming;
	public int characterStatLevelMelee;
	public int characterStatLevelMeleeSpeed;
	public int characterStatLevelReloadSpeed;
	public int characterStatLevelCounterPower;
	public int characterStatLevelAgility;

	//per character boost reset timers and effectiveness
	private float boostResetTimeGunPower;
	private float boostResetTimeGunStability;
	private float boostResetTimeMeleePower;
	private float boostResetTimeEscapePower;
	private float boostResetTimeEmergencyPower;
	private float boostResetTimeReloadSpeed;
	private float boostResetTimeAgility;

	/// <summary>
	/// Enemy that last grabbed the player, set in the Grapple branch of OnTriggerEnter.
	/// </summary>
	public AbstractionEnemy grapplingEnemy;
	/// <summary>
	/// Found among the children in Start; ActivateEventPrompt calls StartReset on it, so it must
	/// exist before a prompt is activated.
	/// </summary>
	private AbstractionPlayerCheckZone checkZone;
	/// <summary>
	/// While true, Update hides the interact button on each frame it is showing.
	/// </summary>
	public bool hasEventActivated;

	//skills are separate from skill links. Skills can be equipped on normal items, and skill
	//links should only have their own slotting. Otherwise you will have items that suck up all the equip
	//sockets with no skills, or links attached. (Both should use the same array but different index ranges?)	
	public bool[] skillEquipped = new bool[85];

	/// <summary>
	/// Order matters here. playerBehaviour must be resolved before SetCharacterDataFromGameData,
	/// whose Equip calls drive its gesture and input lock. The EX hub health refill comes after
	/// loading, so the loaded health cannot overwrite it.
	/// </summary>
	private void Start()
	{
		core = AbstractionCore.Instance;	
		gameManager = AbstractionGameManager.Instance;

		if (playerBehaviour == null)
		{
			playerBehaviour = GetComponent<PlayerBehaviour>();
		}

		// The IK component is looked up among the children and enabled if found; the hand IK
		// methods use it without checks.
		inverseKinematics = GetComponentInChildren<InverseKinematics>();
		if (inverseKinematics != null)
		{
			inverseKinematics.enabled = true;
		}

		fadeManager = GameObject.FindObjectOfType<AbstractionFadeTransitionManager>();

		checkZone = GetComponentInChildren<AbstractionPlayerCheckZone>();

		if (isPrimaryCharacter)
		{
			gameManager.playerActor = this;
		}

		// currentIKMode starts at -1, so this call runs and sets the neutral targets.
		SetNewIKHandlerMode(0);
		// Radiation ticks every 4 s after a 5 s delay for as long as the component lives; each
		// tick does nothing unless currentStatusCondition is 1.
		InvokeRepeating("ProcessConditionRadiation", 5.0f, 4.0f);

		SetCharacterDataFromGameData();

		// Entering the EX mode hub always starts the character at full health.
		if (gameManager.gameMode == 1 && gameManager.nextRoomToLoad == "frontierFightersHub")
		{
			currentHealth = maxHealth;
		}
	}

	/// <summary>
	/// Nothing runs while paused or once health is 0 or below, so hand IK blending stops where it
	/// was at death.
	/// </summary>
	private void Update()
	{
        if (gameManager.paused)
        {
            return;
        }

		if (currentHealth <= 0)
		{
			return;
		}

		ProcessHandWeight();
		ProcessHandIKHandling();

		// While an event is running, a visible interact button is reset every frame so it cannot
		// stay on screen.
		if (hasEventActivated)
		{
			if (uiTop != null)
			{
				if (uiTop.imageButtonInteract.enabled)
				{
					uiTop.ResetPrompt();
				}
			}
		}
	}

	/// <summary>
	/// Does nothing without a prompt in focus. Otherwise it flags the prompt and hands it this
	/// actor, then drops the focus so the same prompt cannot be activated twice. Finally it
	/// restarts the check zone reset and clears the on-screen prompt.
	/// </summary>
	public void ActivateEventPrompt()
	{
		if (currentPromptInFocus != null)
		{
			currentPromptInFocus.promptActivated = true;
			currentPromptInFocus.controllableActor = this;
			currentPromptInFocus = null;
			checkZone.StartReset();
			ResetPrompt();
		}
	}

	/// <summary>
	/// Finds the top UI on first use if none was assigned. The scene must then contain an
	/// AbstractionMainUITop, because ResetPrompt is called on the result directly.
	/// </summary>
	public void ResetPrompt()
	{
		if (uiTop == null)
		{
			uiTop = GameObject.FindObjectOfType<AbstractionMainUITop>();
		}

		uiTop.ResetPrompt();
	}

	/// <summary>
	/// Number of slots the add methods search, taken straight from inventorySize. Lookups, removal
	/// and the save copies walk the full array length instead.
	/// </summary>
	public int GetCalculatedInventorySize()
	{
		return inventorySize;
	}

	//for items that stack, like consumables or ammunition
	public bool AttemptAddItemToInventory(DatabaseAbstractionInventoryItem targetItem, int quantity)
	{
		// The add methods walk slots 0 to inventorySize - 1 in order. The first empty slot reached
		// takes whatever quantity is still pending, with levels and skill set to 0, and stops the
		// walk. Before that, only consumables and ammunition with a max stack above 1 can top up
		// earlier slots of the same item. The method returns true if any quantity was placed and
		// refreshes the bottom UI in that case.
		bool addSuccess = false;
		int targetItemID = core.GetItemDatabaseID(targetItem);
		bool isStackable = false;
		int quantityBeingAdded = quantity;

		//override for new items
		//only check these item types for being stackable?
		if (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Consumable && targetItem.itemMaxStackSize > 1)
		{
			// Any other category, or a max stack of 1, is never merged: each call fills one new
			// slot with the full quantity, even if that quantity is above 1.
			isStackable = true;
		}

		if (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Ammunition && targetItem.itemMaxStackSize > 1)
		{
			isStackable = true;
		}

		// Because slots are visited by index, an empty slot that comes before an existing partial
		// stack gets a new stack instead of topping up the later one.
		for (int i = 0; i < GetCalculatedInventorySize(); i++)
		{
			//add to new spot
			if (itemInInventoryID[i] == 0)
			{
				itemInInventoryID[i] = targetItemID;
				itemInInventoryLevel1[i] = 0;
				itemInInventoryLevel2[i] = 0;
				itemInInventoryLevel3[i] = 0;
				itemInInventoryLevel4[i] = 0;
				itemInInventoryLevel5[i] = 0;
				itemInInventoryLevel6[i] = 0;
				itemInInventoryAttachedSkill[i] = 0;
				itemInInventoryQuantity[i] = quantityBeingAdded;
				addSuccess = true;		
				Debug.Log("blaah");
				break;
			}
			else if (isStackable)
			{
				if (itemInInventoryID[i] == targetItemID)
				{
					if (itemInInventoryQuantity[i] < targetItem.itemMaxStackSize)
					{
						// Example with max 10: a slot holding 7 with 5 incoming gives
						// itemsRequiredToBeFull 3 and overflow 2. The slot becomes 10 and pending
						// becomes 5 - 2 - 3 + 2 = 2, so the walk continues. With 2 held and 5
						// incoming, overflow is 0, the slot becomes 7 and pending becomes 5 - 8 =
						// -3, which ends the walk.
						int itemsRequiredToBeFull = targetItem.itemMaxStackSize - itemInInventoryQuantity[i];
						int overflow = 0;

						if (itemInInventoryQuantity[i] + quantityBeingAdded > targetItem.itemMaxStackSize)
						{
							overflow = (itemInInventoryQuantity[i] + quantityBeingAdded) - targetItem.itemMaxStackSize;
						}

						quantityBeingAdded -= overflow;
						itemInInventoryQuantity[i] += quantityBeingAdded;
						quantityBeingAdded -= itemsRequiredToBeFull;
						quantityBeingAdded += overflow;

						addSuccess = true;
						Debug.Log("nyaaaah");
						// A pending count below 1 means everything fit. Otherwise the remainder
						// goes to a later matching stack or to the next empty slot.
						if (quantityBeingAdded < 1)
						{
							break;
						}
					}
				}
			}
		}

		// uiBottom is found by SetCharacterDataFromGameData during Start if it was not assigned;
		// it is used here without a lookup.
		if (addSuccess)
		{
			uiBottom.RefreshInventoryDisplayData();
		}

		return addSuccess;
	}

	//for weapons that have skills/random skills and levels
	public bool AttemptAddItemToInventory(DatabaseAbstractionInventoryItem targetItem, int quantity, int attachedSkill, int baseLevel)
	{
		// Uses the same slot walk and stacking arithmetic as the overload above. The difference is
		// that a new slot gets baseLevel in all six level arrays and attachedSkill as its skill.
		// Topping up an existing stack leaves that slot's levels and skill as they were.
		bool addSuccess = false;
		int targetItemID = core.GetItemDatabaseID(targetItem);
		bool isStackable = false;
		int quantityBeingAdded = quantity;

		//override for new items
		//only check these item types for being stackable?
		if (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Consumable && targetItem.itemMaxStackSize > 1)
		{
			isStackable = true;
		}

		if (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Ammunition && targetItem.itemMaxStackSize > 1)
		{
			isStackable = true;
		}

		for (int i = 0; i < GetCalculatedInventorySize(); i++)
		{
			//add to new spot
			if (itemInInventoryID[i] == 0)
			{
				itemInInventoryID[i] = targetItemID;
				itemInInventoryLevel1[i] = baseLevel;
				itemInInventoryLevel2[i] = baseLevel;
				itemInInventoryLevel3[i] = baseLevel;
				itemInInventoryLevel4[i] = baseLevel;
				itemInInventoryLevel5[i] = baseLevel;
				itemInInventoryLevel6[i] = baseLevel;
				itemInInventoryAttachedSkill[i] = attachedSkill;
				itemInInventoryQuantity[i] = quantityBeingAdded;
				addSuccess = true;
				break;
			}
			else if (isStackable)
			{
				if (itemInInventoryID[i] == targetItemID)
				{
					if (itemInInventoryQuantity[i] < targetItem.itemMaxStackSize)
					{
						int itemsRequiredToBeFull = targetItem.itemMaxStackSize - itemInInventoryQuantity[i];
						int overflow = 0;

						if (itemInInventoryQuantity[i] + quantityBeingAdded > targetItem.itemMaxStackSize)
						{
							overflow = (itemInInventoryQuantity[i] + quantityBeingAdded) - targetItem.itemMaxStackSize;
						}

						quantityBeingAdded -= overflow;
						itemInInventoryQuantity[i] += quantityBeingAdded;
						quantityBeingAdded -= itemsRequiredToBeFull;
						quantityBeingAdded += overflow;

						addSuccess = true;
						if (quantityBeingAdded < 1)
						{
							break;
						}
					}
				}
			}
		}

		if (addSuccess)
		{
			uiBottom.RefreshInventoryDisplayData();
		}

		return addSuccess;
	}

	public void RequestInventoryRefresh()
	{
		uiBottom.RefreshInventoryDisplayData();
	}

	/// <summary>
	/// Each toggle of the item menu also clears storageIsOpen on the bottom UI.
	/// </summary>
	public void OpenCloseItemMenu()
	{
		uiBottom.OpenCloseItemMenu();
		uiBottom.storageIsOpen = false;
	}

	/// <summary>
	/// Swaps every per-slot array entry between slot1 and slot2. Any equip slot ID and equipped
	/// weapon slotInInventory that pointed at either slot is retargeted, so an equipped item stays
	/// equipped after it moves. Example: with main equipped at 2, swapping 2 and 5 leaves the item
	/// data and equipMainSlotID both at 5.
	/// </summary>
	public void SwapInventorySpots(int slot1, int slot2)
	{
		//clear so they are not blank when we try to update the items
		int tempEquipMain = -1;
		int tempEquipSub = -1;

		if (equipMainSlotID == slot1)
		{
			equipMainSlotID = slot2;
		}

		else if (equipMainSlotID == slot2)
		{
			equipMainSlotID = slot1;
		}

		if (equipSubSlotID == slot1)
		{
			equipSubSlotID = slot2;
		}

		else if (equipSubSlotID == slot2)
		{
			equipSubSlotID = slot1;
		}

		if (equipEmergencySlotID == slot1)
		{
			equipEmergencySlotID = slot2;
		}

		else if (equipEmergencySlotID == slot2)
		{
			equipEmergencySlotID = slot1;
		}

		// Slot1's values are held in locals because slot1 is overwritten first.
		int heldID = itemInInventoryID[slot1];
		int heldQuantity = itemInInventoryQuantity[slot1];
		int heldLevel1 = itemInInventoryLevel1[slot1];
		int heldLevel2 = itemInInventoryLevel2[slot1];
		int heldLevel3 = itemInInventoryLevel3[slot1];
		int heldLevel4 = itemInInventoryLevel4[slot1];
		int heldLevel5 = itemInInventoryLevel5[slot1];
		int heldLevel6 = itemInInventoryLevel6[slot1];
		int heldAttachedSkill = itemInInventoryAttachedSkill[slot1];

		itemInInventoryID[slot1] =  itemInInventoryID[slot2];
		itemInInventoryQuantity[slot1] = itemInInventoryQuantity[slot2];
		itemInInventoryLevel1[slot1] = itemInInventoryLevel1[slot2];
		itemInInventoryLevel2[slot1] = itemInInventoryLevel2[slot2];
		itemInInventoryLevel3[slot1] = itemInInventoryLevel3[slot2];
		itemInInventoryLevel4[slot1] = itemInInventoryLevel4[slot2];
		itemInInventoryLevel5[slot1] = itemInInventoryLevel5[slot2];
		itemInInventoryLevel6[slot1] = itemInInventoryLevel6[slot2];
		itemInInventoryAttachedSkill[slot1] = itemInInventoryAttachedSkill[slot2];

		itemInInventoryID[slot2] = heldID;
		itemInInventoryQuantity[slot2] = heldQuantity;
		itemInInventoryLevel1[slot2] = heldLevel1;
		itemInInventoryLevel2[slot2] = heldLevel2;
		itemInInventoryLevel3[slot2] = heldLevel3;
		itemInInventoryLevel4[slot2] = heldLevel4;
		itemInInventoryLevel5[slot2] = heldLevel5;
		itemInInventoryLevel6[slot2] = heldLevel6;
		itemInInventoryAttachedSkill[slot2] = heldAttachedSkill;

		// A live weapon follows its item across the swap, as the equip slot IDs above do.
		if (equippedWeaponMain != null && equippedWeaponMain.slotInInventory == slot1)
		{
			equippedWeaponMain.slotInInventory = slot2;
		}

		else if (equippedWeaponMain != null && equippedWeaponMain.slotInInventory == slot2)
		{
			equippedWeaponMain.slotInInventory = slot1;
		}

		if (equippedWeaponSub != null && equippedWeaponSub.slotInInventory == slot1)
		{
			equippedWeaponSub.slotInInventory = slot2;
		}

		else if (equippedWeaponSub != null && equippedWeaponSub.slotInInventory == slot2)
		{
			equippedWeaponSub.slotInInventory = slot1;
		}

		if (equippedWeaponEmergency != null && equippedWeaponEmergency.slotInInventory == slot1)
		{
			equippedWeaponEmergency.slotInInventory = slot2;
		}

		else if (equippedWeaponEmergency != null && equippedWeaponEmergency.slotInInventory == slot2)
		{
			equippedWeaponEmergency.slotInInventory = slot1;
		}
	}

	/// <summary>
	/// Exchanges inventory slot slot1 with entry slot2 of a storage box kept on the game manager.
	/// storageMode 0 uses the itemBox arrays, 1 uses the itemBoxEX arrays, and any other value
	/// changes nothing. Empty entries move like full ones, so the same call both deposits and
	/// withdraws.
	/// </summary>
	public void SwapInventoryToStorage(int slot1, int slot2, int storageMode)
	{
		int heldID = itemInInventoryID[slot1];
		int heldQuantity = itemInInventoryQuantity[slot1];
		int heldLevel1 = itemInInventoryLevel1[slot1];
		int heldLevel2 = itemInInventoryLevel2[slot1];
		int heldLevel3 = itemInInventoryLevel3[slot1];
		int heldLevel4 = itemInInventoryLevel4[slot1];
		int heldLevel5 = itemInInventoryLevel5[slot1];
		int heldLevel6 = itemInInventoryLevel6[slot1];
		int heldAttachedSkill = itemInInventoryAttachedSkill[slot1];

		if (storageMode == 0)
		{
			itemInInventoryID[slot1] = gameManager.itemBoxItemID[slot2];
			itemInInventoryQuantity[slot1] = gameManager.itemBoxItemQuantity[slot2];
			itemInInventoryLevel1[slot1] = gameManager.itemBoxItemLevel1[slot2];
			itemInInventoryLevel2[slot1] = gameManager.itemBoxItemLevel2[slot2];
			itemInInventoryLevel3[slot1] = gameManager.itemBoxItemLevel3[slot2];
			itemInInventoryLevel4[slot1] = gameManager.itemBoxItemLevel4[slot2];
			itemInInventoryLevel5[slot1] = gameManager.itemBoxItemLevel5[slot2];
			itemInInventoryLevel6[slot1] = gameManager.itemBoxItemLevel6[slot2];
			itemInInventoryAttachedSkill[slot1] = gameManager.itemBoxItemAttachedSkill[slot2];

			gameManager.itemBoxItemID[slot2] = heldID;
			gameManager.itemBoxItemQuantity[slot2] = heldQuantity;
			gameManager.itemBoxItemLevel1[slot2] = heldLevel1;
			gameManager.itemBoxItemLevel2[slot2] = heldLevel2;
			gameManager.itemBoxItemLevel3[slot2] = heldLevel3;
			gameManager.itemBoxItemLevel4[slot2] = heldLevel4;
			gameManager.itemBoxItemLevel5[slot2] = heldLevel5;
			gameManager.itemBoxItemLevel6[slot2] = heldLevel6;
			gameManager.itemBoxItemAttachedSkill[slot2] = heldAttachedSkill;
		}

		else if (storageMode == 1)
		{
			itemInInventoryID[slot1] = gameManager.itemBoxEXItemID[slot2];
			itemInInventoryQuantity[slot1] = gameManager.itemBoxEXItemQuantity[slot2];
			itemInInventoryLevel1[slot1] = gameManager.itemBoxEXItemLevel1[slot2];
			itemInInventoryLevel2[slot1] = gameManager.itemBoxEXItemLevel2[slot2];
			itemInInventoryLevel3[slot1] = gameManager.itemBoxEXItemLevel3[slot2];
			itemInInventoryLevel4[slot1] = gameManager.itemBoxEXItemLevel4[slot2];
			itemInInventoryLevel5[slot1] = gameManager.itemBoxEXItemLevel5[slot2];
			itemInInventoryLevel6[slot1] = gameManager.itemBoxEXItemLevel6[slot2];
			itemInInventoryAttachedSkill[slot1] = gameManager.itemBoxEXItemAttachedSkill[slot2];

			gameManager.itemBoxEXItemID[slot2] = heldID;
			gameManager.itemBoxEXItemQuantity[slot2] = heldQuantity;
			gameManager.itemBoxEXItemLevel1[slot2] = heldLevel1;
			gameManager.itemBoxEXItemLevel2[slot2] = heldLevel2;
			gameManager.itemBoxEXItemLevel3[slot2] = heldLevel3;
			gameManager.itemBoxEXItemLevel4[slot2] = heldLevel4;
			gameManager.itemBoxEXItemLevel5[slot2] = heldLevel5;
			gameManager.itemBoxEXItemLevel6[slot2] = heldLevel6;
			gameManager.itemBoxEXItemAttachedSkill[slot2] = heldAttachedSkill;
		}
	}

	/// <summary>
	/// Consumes one unit from the slot and applies the item's effects. The database entry is read
	/// before the slot can be cleared, so the last unit still takes effect. Example: health 80 of
	/// 100 and a health effect of 30 gives 110, which is clamped to 100.
	/// </summary>
	public void UseItem(int slotID)
	{
		DatabaseAbstractionInventoryItem targetItem = core.databaseItems[itemInInventoryID[slotID]];
		itemInInventoryQuantity[slotID] -= 1;

		// At zero the slot is emptied in all arrays, so the add methods treat it as free.
		if (itemInInventoryQuantity[slotID] < 1)
		{
			itemInInventoryID[slotID] = 0;
			itemInInventoryQuantity[slotID] = 0;
			itemInInventoryLevel1[slotID] = 0;
			itemInInventoryLevel2[slotID] = 0;
			itemInInventoryLevel3[slotID] = 0;
			itemInInventoryLevel4[slotID] = 0;
			itemInInventoryLevel5[slotID] = 0;
			itemInInventoryLevel6[slotID] = 0;
			itemInInventoryAttachedSkill[slotID] = 0;
		}

		currentHealth += targetItem.itemUsageHealthEffect;

		if (currentHealth > maxHealth)
		{
			currentHealth = maxHealth;
		}

		// Boost values from the item accumulate into four of the reset time fields, which are
		// saved with the character.
		boostResetTimeGunPower += targetItem.itemUsageBoostFirearm;
		boostResetTimeMeleePower += targetItem.itemUsageBoostMelee;
		boostResetTimeEscapePower += targetItem.itemUsageBoostEscapePower;
		boostResetTimeEmergencyPower += targetItem.itemUsageBoostEmergencyPower;
	}

	/// <summary>
	/// The slot quantity is not reduced here. The item is only stored in eventItemBeingUsed, where
	/// CheckItemIsEquipped counts it, and the prompt in focus, if any, is activated.
	/// </summary>
	public void UseKeyItem(int slotID)
	{
		DatabaseAbstractionInventoryItem targetItem = core.databaseItems[itemInInventoryID[slotID]];
        // A gesture plays with input locked for 1 s; cancelling first means only the newest
        // release timer stays pending.
        playerBehaviour.PerformGesture(1);
        playerBehaviour.inputLock = true;
        playerBehaviour.CancelInvoke("ReleaseInputLock");
        playerBehaviour.Invoke("ReleaseInputLock", 1f);

		eventItemBeingUsed = targetItem;

		// With no prompt in focus, the item is stored in eventItemBeingUsed and nothing is
		// activated.
		if (currentPromptInFocus != null)
		{
			isUsingItemOnEvent = true;
			currentPromptInFocus.controllableActor = this;
			ActivateEventPrompt();
		}
		
	}

	/// <summary>
	/// Replaces the main weapon object. The old one is destroyed and a new one is built from the
	/// item's prefab reference, or else loaded from Resources at ItemEquipPrefabs/ plus
	/// itemEquipPrefabName. It is parented under weaponRight and given its owner and slot. The
	/// other two weapons are hidden, the slot is recorded, and a gesture plays with a 0.35 s input
	/// lock. A negative or empty slot returns before anything changes.
	/// </summary>
	public void EquipWeaponMain(int slotID)
	{
		if (slotID < 0 || (slotID > -1 && itemInInventoryID[slotID] <= 0))
		{
			//not a valid entry
			return;
		}

		DatabaseAbstractionInventoryItem targetItem = core.databaseItems[itemInInventoryID[slotID]];

		//remove existing weapon
		if (equippedWeaponMain != null)
		{
			Destroy(equippedWeaponMain.gameObject);
		}

		//spawn in new weapon
		if (targetItem.itemEquipPrefab != null)
		{
			GameObject weaponObject = Instantiate(targetItem.itemEquipPrefab, weaponRight.transform);
			equippedWeaponMain = weaponObject.GetComponent<AbstractionWeapon>();
			equippedWeaponMain.owner = this;
			equippedWeaponMain.slotInInventory = slotID;
            // Of the three Equip methods, only this one hides the laser on spawn.
            equippedWeaponMain.SetLaserVisiblity(false);
		}

		else if (targetItem.itemEquipPrefabName != string.Empty)
		{
			GameObject weaponObject = Instantiate(Resources.Load("ItemEquipPrefabs/" + targetItem.itemEquipPrefabName) as GameObject, weaponRight.transform);
			equippedWeaponMain = weaponObject.GetComponent<AbstractionWeapon>();
			equippedWeaponMain.owner = this;
			equippedWeaponMain.slotInInventory = slotID;
            equippedWeaponMain.SetLaserVisiblity(false);
		}

		//remove existing weapon
		if (equippedWeaponSub != null)
		{
			equippedWeaponSub.SetWeaponVisibility(false);
		}

		if (equippedWeaponEmergency != null)
		{
			equippedWeaponEmergency.SetWeaponVisibility(false);
		}

		equipMainSlotID = slotID;
		playerBehaviour.PerformGesture(3);
		playerBehaviour.inputLock = true;
		playerBehaviour.CancelInvoke("ReleaseInputLock");
		playerBehaviour.Invoke("ReleaseInputLock", 0.35f);
	}

	/// <summary>
	/// Follows the same steps as EquipWeaponMain for the sub role, also under weaponRight. It
	/// leaves the laser alone, hides the main and emergency weapons, and locks input for 0.45 s.
	/// </summary>
	public void EquipWeaponSub(int slotID) 
	{
		if (slotID < 0 || (slotID > -1 && itemInInventoryID[slotID] <= 0))
		{
			//not a valid entry
			return;
		}
	
		DatabaseAbstractionInventoryItem targetItem = core.databaseItems[itemInInventoryID[slotID]];

		//remove existing weapon
		if (equippedWeaponSub != null)
		{
			Destroy(equippedWeaponSub.gameObject);
		}

		//spawn in new weapon
		if (targetItem.itemEquipPrefab != null)
		{
			GameObject weaponObject = Instantiate(targetItem.itemEquipPrefab, weaponRight.transform);
			equippedWeaponSub = weaponObject.GetComponent<AbstractionWeapon>();
			equippedWeaponSub.owner = this;
			equippedWeaponSub.slotInInventory = slotID;
		}

		else if (targetItem.itemEquipPrefabName != string.Empty)
		{
			GameObject weaponObject = Instantiate(Resources.Load("ItemEquipPrefabs/" + targetItem.itemEquipPrefabName) as GameObject, weaponRight.transform);
			equippedWeaponSub = weaponObject.GetComponent<AbstractionWeapon>();
			equippedWeaponSub.owner = this;
			equippedWeaponSub.slotInInventory = slotID;
		}

		//remove existing weapon
		if (equippedWeaponMain != null)
		{
			equippedWeaponMain.SetWeaponVisibility(false);
		}

		if (equippedWeaponEmergency != null)
		{
			equippedWeaponEmergency.SetWeaponVisibility(false);
		}

		equipSubSlotID = slotID;
		playerBehaviour.PerformGesture(3);
		playerBehaviour.inputLock = true;
		playerBehaviour.CancelInvoke("ReleaseInputLock");
		playerBehaviour.Invoke("ReleaseInputLock", 0.45f);
	}

	/// <summary>
	/// Follows the same steps for the emergency role. Unlike the other two, it hides the new weapon
	/// right after spawning, along with main and sub, so no equipped weapon is visible after this
	/// call.
	/// </summary>
	public void EquipWeaponEmergency(int slotID)
	{
		if (slotID < 0 || (slotID > -1 && itemInInventoryID[slotID] <= 0))
		{
			//not a valid entry
			return;
		}

		DatabaseAbstractionInventoryItem targetItem = core.databaseItems[itemInInventoryID[slotID]];

		//remove existing weapon
		if (equippedWeaponEmergency != null)
		{
			Destroy(equippedWeaponEmergency.gameObject);
		}

		//spawn in new weapon
		if (targetItem.itemEquipPrefab != null)
		{
			GameObject weaponObject = Instantiate(targetItem.itemEquipPrefab, weaponRight.transform);
			equippedWeaponEmergency = weaponObject.GetComponent<AbstractionWeapon>();
			equippedWeaponEmergency.owner = this;
			equippedWeaponEmergency.slotInInventory = slotID;
		}

		else if (targetItem.itemEquipPrefabName != string.Empty)
		{
			GameObject weaponObject = Instantiate(Resources.Load("ItemEquipPrefabs/" + targetItem.itemEquipPrefabName) as GameObject, weaponRight.transform);
			equippedWeaponEmergency = weaponObject.GetComponent<AbstractionWeapon>();
			equippedWeaponEmergency.owner = this;
			equippedWeaponEmergency.slotInInventory = slotID;
		}

		if (equippedWeaponEmergency != null)
		{
			equippedWeaponEmergency.SetWeaponVisibility(false);
		}

		//remove existing weapon
		if (equippedWeaponMain != null)
		{
			equippedWeaponMain.SetWeaponVisibility(false);
		}

		if (equippedWeaponSub != null)
		{
			equippedWeaponSub.SetWeaponVisibility(false);
		}

		equipEmergencySlotID = slotID;
		playerBehaviour.PerformGesture(3);
		playerBehaviour.inputLock = true;
		playerBehaviour.CancelInvoke("ReleaseInputLock");
		playerBehaviour.Invoke("ReleaseInputLock", 0.35f);
	}

	public int GetCalculatedMaxHealth()
	{
		return maxHealth;
	}		

	/// <summary>
	/// The gun, melee, reload and agility getters return the raw stat as a float with no modifiers.
	/// </summary>
	public float GetCalculatedGunPower()
	{
		return statsGunPower;
	}

	public float GetCalculatedMeleePower()
	{
		return statsMeleePower;
	}

	/// <summary>
	/// Scales grapple power to 35 percent: the default 100 gives 35, and the inspector range 10 to
	/// 250 gives 3.5 to 87.5.
	/// </summary>
	public float GetCalculatedGrapplePower()
	{
		float calculatedGrapplePower = statsGrapplePower;
        calculatedGrapplePower *= 0.35f;
		return calculatedGrapplePower;
	}

	public float GetCalculatedReloadSpeed()
	{
		return statsReloadSpeed;
	}

	public float GetCalculatedAgility()
	{
		return statsAgility;
	}

	/// <summary>
	/// Routes trigger contacts by tag. Hits and grapples are handled only while health is above 0;
	/// footstep zones and teleports are handled regardless of health.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
		if (currentHealth > 0)
		{
			//take damage from enemy
			if (collider.gameObject.tag == "EnemyAttack")
			{
				AbstractionDamageZone damageZone = collider.gameObject.GetComponent<AbstractionDamageZone>();

				if (damageZone != null)
				{
					// Radiation zones pass this check even while invincible. ReceiveDamage then
					// returns early, but the hit effect, the sound and the radiation condition are
					// still applied.
					if (!invincible || damageZone.isRadiationType)
					{
						Vector3 recoilDirection = Vector3.zero;
						playerBehaviour.playerAnimator.SetInteger("RecoveryType", 0);
						// The direction points from the player toward the zone's parent,
						// normalized and halved. ReceiveDamage scales it by force * 2.5, so force
						// 4 gives a push of length 5.
						recoilDirection = (damageZone.transform.parent.transform.position - transform.position).normalized;
						recoilDirection *= 0.5f;

						// While grappled, damage animation 4 replaces the zone's own animation
						// type.
						if (playerBehaviour.isGrappling)
						{
							ReceiveDamage(damageZone.damagePower, damageZone.damageForce, damageZone.stunTime, 4, recoilDirection);
						}

						else
						{
							ReceiveDamage(damageZone.damagePower, damageZone.damageForce, damageZone.stunTime, damageZone.damageAnimationType, recoilDirection);
						}

						gameManager.PlayEffect(collider.ClosestPoint(transform.position), new Quaternion(0, 0, 0, 0), damageZone.damageEffectType);
						damageZone.PlaySoundEffectHit();

						if (damageZone.isRadiationType)
						{
							currentStatusCondition = 1;
						}
					}
				}
			}


			// A grab is taken only when the player is not already grappling and not invincible,
			// and only from a trigger whose owner enemy is set.
			if (collider.gameObject.tag == "Grapple")
			{
				if (!playerBehaviour.isGrappling)
				{
					if (!invincible)
					{
						AbstractionEnemyGrappleTrigger grappleTrigger = collider.gameObject.GetComponent<AbstractionEnemyGrappleTrigger>();

						if (grappleTrigger != null)
						{
							if (grappleTrigger.owner != null)
							{
								playerBehaviour.playerAnimator.SetInteger("RecoveryType", 0);
								Vector3 recoilDirection = grappleTrigger.transform.parent.transform.up * -1f;

								//stun player
								playerBehaviour.inputLock = true;
								playerBehaviour.CancelInvoke("ReleaseInputLock");

								//do damage
								playerBehaviour.isGrappling = true;
								playerBehaviour.allowGrappleInput = false;
								playerBehaviour.grappleMomentum = 0;
								// On PlayerBehaviour, grapple damage is scheduled 1.5 s out and
								// grapple input is allowed after 0.85 s; each timer is cancelled
								// first so a new grab restarts it.
								playerBehaviour.CancelInvoke("ProcessGrapplingDamage");
								playerBehaviour.Invoke("ProcessGrapplingDamage", 1.5f);
								playerBehaviour.playerAnimator.speed = 1f;

								if (grappleDamageAudio != null)
								{
									grappleDamageAudio.Play();
								}

								// A zero-damage hit with force 2 and animation 3 sets
								// invincibility and plays the grabbed reaction. It must run before
								// the timers below, which replace its 3.5 s EndInvincibility with
								// a 1 s one.
								ReceiveDamage(0, 2, 2f, 3, recoilDirection);
								grapplingEnemy = grappleTrigger.owner;

								//enemy handle grapple;
								grappleTrigger.owner.StartGrappling(playerBehaviour.grapplerPosition);

								grappleTrigger.owner.targetActor = this;


								playerBehaviour.Invoke("AllowGrappleInput", 0.85f);

								CancelInvoke("EndInvincibility");
								Invoke("EndInvincibility", 1f);

								// Pending grapple endings are cancelled, so a timer from an
								// earlier grab cannot end this one.
								CancelInvoke("EndGrappling");
								playerBehaviour.CancelInvoke("BreakGrapplingExternally");

								playerBehaviour.playerAnimator.ResetTrigger("RecoverFromEmergency");

								if (uiTop == null)
								{
									uiTop = GameObject.FindObjectOfType<AbstractionMainUITop>();
								}

								if (uiTop != null)
								{
									// The HUD is told whether an emergency weapon is equipped.
									uiTop.SetGrapplingHUDVisibility(true, equippedWeaponEmergency != null);
								}

								ResetPrompt();
							}
						}
					}
				}
			}
		}

		//FOOTSTEPS AUDIO
		if (collider.gameObject.tag == "FootstepZone")
		{
			AbstractionFootstepZone footstepZone = collider.gameObject.GetComponent<AbstractionFootstepZone>();

			if (footstepZone != null)
			{
				for (int i = 0; i < footstepAudioSources.Length; ++i)
				{
					footstepAudioSources[i].clip = footstepZone.footstepSoundClip;
				}
			}
		}

		if (collider.gameObject.tag == "Teleport")
		{
			AbstractionTeleportPoint teleporter = collider.gameObject.GetComponent<AbstractionTeleportPoint>();

			if (teleporter != null)
			{
				// The teleporter's activated flag is set before anything else, so repeated trigger
				// contacts cannot start a second transition.
				if (teleporter.activated == false)
				{
					teleporter.activated = true;

					if (playerBehaviour != null)
					{
						playerBehaviour.inputLock = true;
					}

					// The destination room and spawn point go to the game manager; a
					// forceCharacterChange of -1 keeps the current character.
					gameManager.nextRoomToLoad = teleporter.nextRoomName;
					gameManager.spawnPointID = teleporter.nextSpawnPointID;

					if (teleporter.forceCharacterChange > -1)
					{
						gameManager.currentCharacterID = teleporter.forceCharacterChange;
					}

					TeleportToNewRoom();
				}
			}
		}
	}

	/// <summary>
	/// Applies one hit. While invincible it does nothing. Otherwise it subtracts the damage
	/// unmodified, locks input, returns to the neutral IK pose, sets the recoil, plays the damage
	/// animation and starts a 3.5 s invincibility window.
	/// </summary>
	public void ReceiveDamage(int damage, int force, float stunTime, int damageAnimation, Vector3 recoilDirection)
	{
		if (invincible)
		{
			return;
		}

		// A hit also knocks the player off a ladder.
		playerBehaviour.playerAnimator.SetInteger("LadderClimb", 0);
		playerBehaviour.isLadderClimbing = false;

		invincible = true;
		int modifiedDamage = damage;
		currentHealth -= modifiedDamage;

		// EX mode (gameMode 1) keeps a running total of damage taken.
		if (gameManager.gameMode == 1)
		{
			gameManager.EXModeDamageTakenCurrent += modifiedDamage;
		}

		// Example: force 2 gives a recovery time of 0.2 s. After that, EndRecoilMomentum clears
		// the push and, unless the hit was fatal, re-arms the input release for 1 s.
		float recoveryTime = force * 0.1f;

		// The input release is set to 0.75 s here. If the player survives, EndRecoilMomentum later
		// re-arms it for 1 s.
		playerBehaviour.inputLock = true;
		playerBehaviour.CancelInvoke("ReleaseInputLock");
		playerBehaviour.Invoke("ReleaseInputLock", 0.75f);

		SetNewIKHandlerMode(0);
		playerBehaviour.aim = false;
		playerBehaviour.playerAnimator.speed = 1f;

		playerBehaviour.playerAnimator.ResetTrigger("RecoverFromEmergency");
		recoilMomentum = recoilDirection * (force* 2.5f);
		Invoke("EndRecoilMomentum", recoveryTime);

		// Animation -1 only stores the type and fires no TakeDamage trigger.
		if (damageAnimation != -1)
		{
			playerBehaviour.playerAnimator.SetInteger("TakeDamageType", damageAnimation);
			playerBehaviour.playerAnimator.SetTrigger("TakeDamage");
		}

		else
		{
			playerBehaviour.playerAnimator.SetInteger("TakeDamageType", damageAnimation);
		}

		// On a fatal hit, health is clamped to 0, the input release is cancelled, the defeat
		// animation starts after 0.4 s and StartDeathSequence runs after 4 s. With the 2 s fade
		// wait and the 0.25 s FinishTeleport delay, the next scene loads 6.25 s after the hit.
		if (currentHealth <= 0)
		{
			currentHealth = 0;

			invincible = true;

			playerBehaviour.inputLock = true;
			playerBehaviour.CancelInvoke("ReleaseInputLock");
			playerBehaviour.Invoke("SetDefeatAnimation", 0.4f);
			Invoke("StartDeathSequence", 4f);
		}

		Invoke("EndInvincibility", 3.5f); //allow damage after flinching is over
	}

	/// <summary>
	/// Fades out if a fade manager can be found, and continues after 2 s whether or not one was
	/// found.
	/// </summary>
	public void StartDeathSequence()
	{
		if (fadeManager == null)
		{
			fadeManager = GameObject.FindObjectOfType<AbstractionFadeTransitionManager>();
		}

		if (fadeManager != null)
		{
			fadeManager.TriggerFadeOut();
		}

		Invoke("FinishDeathSequence", 2f);
	}

	/// <summary>
	/// gameOverMode 0 sends the player to spawn 0 of a room chosen by gameMode, and gameOverMode 1
	/// runs ResetZeroChapter instead. Any other value keeps the room already set. FinishTeleport
	/// then saves the character and loads the next scene.
	/// </summary>
	private void FinishDeathSequence()
	{		
		if (gameManager.gameOverMode == 0)
		{
			gameManager.spawnPointID = 0;
			if (gameManager.gameMode == 0)
			{
				gameManager.nextRoomToLoad = "gameplayRebirthForest";
			}

			else if (gameManager.gameMode == 1)
			{
				gameManager.nextRoomToLoad = "frontierFightersHub";
			}
		}

		else if (gameManager.gameOverMode == 1)
		{
			ResetZeroChapter();
		}
		
		Invoke("FinishTeleport", 0.25f);
	}

	/// <summary>
	/// Points the next load at spawn 4 of a fixed interior room, clears the ZCNotDefeated switch
	/// and zeroes the first 14 entries of gameItemPickupCondition.
	/// </summary>
	private void ResetZeroChapter()
	{
		//teleport to zero location
		gameManager.spawnPointID = 4;
		gameManager.nextRoomToLoad = "gameplayZeroChapterInteriorHouseArnalt";

		gameManager.SetSwitchStatusByName("ZCNotDefeated", false);

		gameManager.gameItemPickupCondition[0] = 0;
		gameManager.gameItemPickupCondition[1] = 0;
		gameManager.gameItemPickupCondition[2] = 0;
		gameManager.gameItemPickupCondition[3] = 0;
		gameManager.gameItemPickupCondition[4] = 0;
		gameManager.gameItemPickupCondition[5] = 0;
		gameManager.gameItemPickupCondition[6] = 0;
		gameManager.gameItemPickupCondition[7] = 0;
		gameManager.gameItemPickupCondition[8] = 0;
		gameManager.gameItemPickupCondition[9] = 0;
		gameManager.gameItemPickupCondition[10] = 0;
		gameManager.gameItemPickupCondition[11] = 0;
		gameManager.gameItemPickupCondition[12] = 0;
		gameManager.gameItemPickupCondition[13] = 0;

	}					

	public void EndInvincibility()
	{
		invincible = false;
	}

	/// <summary>
	/// Called by the ReceiveDamage timer force * 0.1 seconds after a hit.
	/// </summary>
	public void EndRecoilMomentum()
	{
		recoilMomentum = Vector3.zero;
		// A defeated player stays locked.
		if (currentHealth > 0)
		{
			playerBehaviour.CancelInvoke("ReleaseInputLock");
			playerBehaviour.Invoke("ReleaseInputLock", 1);
		}
	}

	public void EndIsFighting()
	{
		isFighting = false;
	}

	/// <summary>
	/// Calling again while already fighting restarts the timer, so isFighting stays true until
	/// inEndTime seconds after the last call.
	/// </summary>
	public void SetIsFighting(float inEndTime)
	{
		isFighting = true;
		CancelInvoke("EndIsFighting");
		Invoke("EndIsFighting", inEndTime);
	}

	/// <summary>
	/// Scheduled 0.1 s after entering neutral mode, so hand IK stays on that long before
	/// ProcessHandWeight starts fading it out.
	/// </summary>
	private void DisableInverseKinematics()
	{
		allowHandIK = false;
	}

	/// <summary>
	/// Eases the weight once per frame with Lerp, toward 1 at 7 * deltaTime and toward 0 at 10 *
	/// deltaTime. At 60 fps, 7 * 0.0167 is about 0.117, so starting from 0 the weight is about
	/// 0.117 after one frame and about 0.22 after two. The same weight is applied to position and
	/// rotation on both upper-body chains.
	/// </summary>
	public void ProcessHandWeight()
	{
		if (allowHandIK)
		{
			if (handIKWeight != 1)
			{
				handIKWeight = Mathf.Lerp(handIKWeight, 1f, 7f * Time.deltaTime);
				inverseKinematics.leftUpperbody.SetIKPositionWeight(handIKWeight);	//1 left
				inverseKinematics.rightUpperbody.SetIKPositionWeight(handIKWeight);	//0 right

				inverseKinematics.leftUpperbody.SetIKRotationWeight(handIKWeight);	//1 left
				inverseKinematics.rightUpperbody.SetIKRotationWeight(handIKWeight);	//0 right
			}
		}

		else
		{
			if (handIKWeight != 0)
			{
				handIKWeight = Mathf.Lerp(handIKWeight, 0f, 10f * Time.deltaTime);
				inverseKinematics.leftUpperbody.SetIKPositionWeight(handIKWeight);	//left
				inverseKinematics.rightUpperbody.SetIKPositionWeight(handIKWeight);	//right

				inverseKinematics.leftUpperbody.SetIKRotationWeight(handIKWeight);	//left
				inverseKinematics.rightUpperbody.SetIKRotationWeight(handIKWeight);	//right
			}
		}
	}

	/// <summary>
	/// Picks the hand targets for a grip mode, and repeating the current mode returns at once. Mode
	/// 0 uses the neutral points and schedules DisableInverseKinematics after 0.1 s. Any other mode
	/// cancels that timer, enables the IK component and turns hand IK on. Modes 1, 3, 9 and 10 use
	/// IKPositionPistol1Hands, mode 2 only the right point of IKPositionPistol2Hands, modes 4, 5
	/// and 8 the shotgun points and mode 6 the SMG points. Modes without a branch keep the targets
	/// the previous mode set.
	/// </summary>
	public void SetNewIKHandlerMode(int inMode)
	{
		if (inMode == currentIKMode)
		{
			return;
		}

		currentIKMode = inMode;

		if (inMode == 0)	//neutral
		{
			allowHandIK = true;
			IKCurrentTarget[0] = IKPositionNeutral[0];
			IKCurrentTarget[1] = IKPositionNeutral[1];
			CancelInvoke("DisableInverseKinematics");
			Invoke("DisableInverseKinematics", 0.1f);
		}

		else
		{
			CancelInvoke("DisableInverseKinematics");
			inverseKinematics.enabled = true;	
			allowHandIK = true;
			if (inMode == 1)
			{
				IKCurrentTarget[0] = IKPositionPistol1Hands[0];
				IKCurrentTarget[1] = IKPositionPistol1Hands[1];
			}
			
			else if (inMode == 2)
			{
				//empty left hand
				IKCurrentTarget[0] = null;
				IKCurrentTarget[1] = IKPositionPistol2Hands[1];
			}

			if (inMode == 3)
			{
				IKCurrentTarget[0] = IKPositionPistol1Hands[0];
				IKCurrentTarget[1] = IKPositionPistol1Hands[1];
			}

			if (inMode == 4)
			{
				IKCurrentTarget[0] = IKPositionShotgun1Hands[0];
				IKCurrentTarget[1] = IKPositionShotgun1Hands[1];		
			}

			if (inMode == 5)
			{
				IKCurrentTarget[0] = IKPositionShotgun1Hands[0];
				IKCurrentTarget[1] = IKPositionShotgun1Hands[1];		
			}

			if (inMode == 6)
			{
				IKCurrentTarget[0] = IKPositionSMGHands[0];
				IKCurrentTarget[1] = IKPositionSMGHands[1];		
			}

			if (inMode == 8)
			{
				IKCurrentTarget[0] = IKPositionShotgun1Hands[0];
				IKCurrentTarget[1] = IKPositionShotgun1Hands[1];		
			}

			if (inMode == 9)
			{
				IKCurrentTarget[0] = IKPositionPistol1Hands[0];
				IKCurrentTarget[1] = IKPositionPistol1Hands[1];
			}

			if (inMode == 10)
			{
				IKCurrentTarget[0] = IKPositionPistol1Hands[0];
				IKCurrentTarget[1] = IKPositionPistol1Hands[1];
			}
		}
	}

	//take the assigned IK target and apply to the targetHand
	private void ProcessHandIKHandling()
	{
		// Climbing a ladder forces the neutral mode and stops aiming.
		if (playerBehaviour.isLadderClimbing)
		{
			if (currentIKMode != 0)
			{
				SetNewIKHandlerMode(0);
				playerBehaviour.aim = false;
			}
		}

		// Positions follow their targets by 14 * deltaTime per frame, about 0.23 at 60 fps;
		// rotations use 10 * deltaTime.
		float lerpAmount = 14f * Time.deltaTime;

		if (IKCurrentTarget[0] != null)
		{
			IKHandleHandLeft.position = Vector3.Lerp(IKHandleHandLeft.position, IKCurrentTarget[0].position, lerpAmount);
		}

		if (IKCurrentTarget[1] != null)
		{
			IKHandleHandRight.position = Vector3.Lerp(IKHandleHandRight.position, IKCurrentTarget[1].position, lerpAmount);
		}
		
		// In neutral mode, rotations ease back to the IKPositionNeutral points whatever
		// IKCurrentTarget holds.
		if (currentIKMode != 0)
		{
			if (IKCurrentTarget[0] != null)
			{
				if (IKHandleHandLeft.rotation != IKCurrentTarget[0].rotation)
				{
					IKHandleHandLeft.rotation = Quaternion.Lerp(IKHandleHandLeft.rotation, IKCurrentTarget[0].rotation, 10f * Time.deltaTime);
				}
			}

			if (IKCurrentTarget[1] != null)
			{
				if (IKHandleHandRight.rotation != IKCurrentTarget[1].rotation)
				{
					IKHandleHandRight.rotation = Quaternion.Lerp(IKHandleHandRight.rotation, IKCurrentTarget[1].rotation, 10f * Time.deltaTime);
				}
			}
		}

		else
		{
			if (IKHandleHandLeft != null)
			{
				IKHandleHandLeft.rotation = Quaternion.Lerp(IKHandleHandLeft.rotation, IKPositionNeutral[0].rotation, 10f * Time.deltaTime);
			}

			IKHandleHandRight.rotation = Quaternion.Lerp(IKHandleHandRight.rotation, IKPositionNeutral[1].rotation, 10f * Time.deltaTime);
		}
	}


	/// <summary>
	/// Scans the full array length, not just inventorySize, and stops at the first slot whose ID
	/// matches.
	/// </summary>
	public bool GetItemExistsInInventory(DatabaseAbstractionInventoryItem inItem)
	{
		bool returnValue = false;
		int itemToFind = core.GetItemDatabaseID(inItem);

		for (int i = 0; i < itemInInventoryID.Length; i++)
		{
			if (itemInInventoryID[i] == itemToFind)
			{
				returnValue = true;
				break;
			}
		}

		return returnValue;
	}	

	/// <summary>
	/// Empties only the first matching slot, removing the whole stack whatever its quantity.
	/// </summary>
	public void RemoveItemFromInventory(DatabaseAbstractionInventoryItem inItem)
	{
		int itemToFind = core.GetItemDatabaseID(inItem);

		for (int i = 0; i < itemInInventoryID.Length; i++)
		{
			if (itemInInventoryID[i] == itemToFind)
			{
				itemInInventoryID[i] = 0;
				itemInInventoryQuantity[i] = 0;
				itemInInventoryLevel1[i] = 0;
				itemInInventoryLevel2[i] = 0;
				itemInInventoryLevel3[i] = 0;
				itemInInventoryLevel4[i] = 0;
				itemInInventoryLevel5[i] = 0;
				itemInInventoryLevel6[i] = 0;
				itemInInventoryAttachedSkill[i] = 0;
				break;
			}
		}
	}

	/// <summary>
	/// Invoked every 4 s from Start. Health falls by 1 per tick but never below 10 this way: 14
	/// reaches 10 after four ticks, or 16 s.
	/// </summary>
	public void ProcessConditionRadiation()
	{
		if (currentStatusCondition == 1)
		{
			if (currentHealth > 10)
			{
				currentHealth--;
			}
		}
	}

	/// <summary>
	/// Locks input and keeps the player invincible for the whole transition. Pending
	/// EndInvincibility and input release timers are cancelled so neither fires during the fade.
	/// FinishTeleport runs after 2 s.
	/// </summary>
	public void TeleportToNewRoom()
	{
		playerBehaviour.inputLock = true;
		invincible = true;
		CancelInvoke("EndInvincibility");
		playerBehaviour.CancelInvoke("ReleaseInputLock");

		if (fadeManager == null)
		{
			fadeManager = GameObject.FindObjectOfType<AbstractionFadeTransitionManager>();	
		}

		if (fadeManager != null)
		{
			fadeManager.TriggerFadeOut();
		}

		invincible = true;
		Invoke("FinishTeleport", 2);
	}

	/// <summary>
	/// Shared by room changes and death. A defeated character is saved with full health, and the
	/// record is written back before the scene changes.
	/// </summary>
	private void FinishTeleport()
	{
		// Unused assets are unloaded and a garbage collection is forced before the scene load.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		if (currentHealth <= 0)
		{
			currentHealth = maxHealth;
		}

		ApplyCharacterDataToGameData();
		SceneManager.LoadScene("loadNextSceneEmpty");
	}

	/// <summary>
	/// Reads this character's record from storyGameCharacterData in gameMode 0 or
	/// extraGameCharacterData in gameMode 1. Inventory and skill arrays are copied by this actor's
	/// array lengths, so each record's arrays must be at least as long. It then re-equips the saved
	/// slots in main, sub, emergency order, hides all three weapons and refreshes the bottom UI,
	/// finding it first if needed.
	/// </summary>
	public void SetCharacterDataFromGameData()
	{
		if (gameManager.gameMode == 0)
		{
			currentHealth = gameManager.storyGameCharacterData[characterDatabaseStatsID].currentHealth;
			specialCondition = gameManager.storyGameCharacterData[characterDatabaseStatsID].specialCondition;
			specialConditionCountdown = gameManager.storyGameCharacterData[characterDatabaseStatsID].specialConditionCountdown;
			equipMainSlotID = gameManager.storyGameCharacterData[characterDatabaseStatsID].equipMainSlotID;
			equipSubSlotID = gameManager.storyGameCharacterData[characterDatabaseStatsID].equipSubSlotID;
			equipEmergencySlotID = gameManager.storyGameCharacterData[characterDatabaseStatsID].equipEmergencySlotID;

			for (int i = 0; i < itemInInventoryID.Length; ++i)
			{
				itemInInventoryID[i] = gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryID[i];
				itemInInventoryQuantity[i] = gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryQuantity[i];
				itemInInventoryLevel1[i] = gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel1[i];
				itemInInventoryLevel2[i] = gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel2[i];
				itemInInventoryLevel3[i] = gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel3[i];
				itemInInventoryLevel4[i] = gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel4[i];
				itemInInventoryLevel5[i] = gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel5[i];
				itemInInventoryLevel6[i] = gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel6[i];
				itemInInventoryAttachedSkill[i] = gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryAttachedSkill[i];
			}

			characterStatLevelHP = gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelHP;
			characterStatLevelGunPower = gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelGunPower;
			characterStatLevelGunAiming = gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelGunAiming;
			characterStatLevelMelee = gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelMelee;
			characterStatLevelMeleeSpeed = gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelMeleeSpeed;
			characterStatLevelReloadSpeed = gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelReloadSpeed;
			characterStatLevelCounterPower = gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelCounterPower;
			characterStatLevelAgility = gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelAgility;

			boostResetTimeGunPower = gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeGunPower;
			boostResetTimeGunStability = gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeGunStability;
			boostResetTimeMeleePower = gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeMeleePower;
			boostResetTimeEscapePower = gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeEscapePower;
			boostResetTimeEmergencyPower = gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeEmergencyPower;
			boostResetTimeReloadSpeed = gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeReloadSpeed;
			boostResetTimeAgility = gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeAgility;

			for (int i = 0; i < skillEquipped.Length; ++i)
			{
				skillEquipped[i] = gameManager.storyGameCharacterData[characterDatabaseStatsID].skillEquipped[i];
			}
		}

		else if (gameManager.gameMode == 1)
		{
			currentHealth = gameManager.extraGameCharacterData[characterDatabaseStatsID].currentHealth;
			specialCondition = gameManager.extraGameCharacterData[characterDatabaseStatsID].specialCondition;
			specialConditionCountdown = gameManager.extraGameCharacterData[characterDatabaseStatsID].specialConditionCountdown;
			equipMainSlotID = gameManager.extraGameCharacterData[characterDatabaseStatsID].equipMainSlotID;
			equipSubSlotID = gameManager.extraGameCharacterData[characterDatabaseStatsID].equipSubSlotID;
			equipEmergencySlotID = gameManager.extraGameCharacterData[characterDatabaseStatsID].equipEmergencySlotID;

			for (int i = 0; i < itemInInventoryID.Length; ++i)
			{
				itemInInventoryID[i] = gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryID[i];
				itemInInventoryQuantity[i] = gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryQuantity[i];
				itemInInventoryLevel1[i] = gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel1[i];
				itemInInventoryLevel2[i] = gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel2[i];
				itemInInventoryLevel3[i] = gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel3[i];
				itemInInventoryLevel4[i] = gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel4[i];
				itemInInventoryLevel5[i] = gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel5[i];
				itemInInventoryLevel6[i] = gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel6[i];
				itemInInventoryAttachedSkill[i] = gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryAttachedSkill[i];
			}

			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelHP = characterStatLevelHP;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelGunPower = characterStatLevelGunPower;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelGunAiming = characterStatLevelGunAiming;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelMelee = characterStatLevelMelee;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelMeleeSpeed = characterStatLevelMeleeSpeed;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelReloadSpeed = characterStatLevelReloadSpeed;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelCounterPower = characterStatLevelCounterPower;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelAgility = characterStatLevelAgility;

			boostResetTimeGunPower = gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeGunPower;
			boostResetTimeGunStability = gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeGunStability;
			boostResetTimeMeleePower = gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeMeleePower;
			boostResetTimeEscapePower = gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeEscapePower;
			boostResetTimeEmergencyPower = gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeEmergencyPower;
			boostResetTimeReloadSpeed = gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeReloadSpeed;
			boostResetTimeAgility = gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeAgility;

			for (int i = 0; i < skillEquipped.Length; ++i)
			{
				skillEquipped[i] = gameManager.extraGameCharacterData[characterDatabaseStatsID].skillEquipped[i];
			}
		}

		//spawn equipped weapons
		if (equipMainSlotID != -1)
		{
			// Each Equip call also plays its gesture and input lock; the emergency call, when
			// made, is last and sets the 0.35 s release.
			EquipWeaponMain(equipMainSlotID);			
		}		

		if (equipSubSlotID != -1)
		{
			EquipWeaponSub(equipSubSlotID);
		}		

		if (equipEmergencySlotID != -1)
		{
			EquipWeaponEmergency(equipEmergencySlotID);
		}

		// Whatever the Equip calls left visible is hidden here, so the character starts with no
		// weapon shown.
		if (equippedWeaponMain != null)
		{
			equippedWeaponMain.SetWeaponVisibility(false);
		}

		if (equippedWeaponSub != null)
		{
			equippedWeaponSub.SetWeaponVisibility(false);
		}

		if (equippedWeaponEmergency != null)
		{
			equippedWeaponEmergency.SetWeaponVisibility(false);
		}

		if (uiBottom == null)
		{
			uiBottom = GameObject.FindObjectOfType<AbstractionMainUIBottom>();
		}

		if (uiBottom != null)
		{
			uiBottom.RefreshInventoryDisplayData();
		}
	}
	
	/// <summary>
	/// Saving counterpart of the load: the fields are written to the record for the current
	/// gameMode, and any other mode writes nothing.
	/// </summary>
	public void ApplyCharacterDataToGameData()
	{
		if (gameManager.gameMode == 0)
		{
			gameManager.storyGameCharacterData[characterDatabaseStatsID].currentHealth = currentHealth;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].specialCondition = specialCondition;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].specialConditionCountdown = specialConditionCountdown;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].equipMainSlotID = equipMainSlotID;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].equipSubSlotID = equipSubSlotID;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].equipEmergencySlotID = equipEmergencySlotID;

			for (int i = 0; i < itemInInventoryID.Length; ++i)
			{
				gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryID[i] = itemInInventoryID[i];
				gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryQuantity[i] = itemInInventoryQuantity[i];
				gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel1[i] = itemInInventoryLevel1[i];
				gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel2[i] = itemInInventoryLevel2[i];
				gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel3[i] = itemInInventoryLevel3[i];
				gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel4[i] = itemInInventoryLevel4[i];
				gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel5[i] = itemInInventoryLevel5[i];
				gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel6[i] = itemInInventoryLevel6[i];
				gameManager.storyGameCharacterData[characterDatabaseStatsID].itemInInventoryAttachedSkill[i] = itemInInventoryAttachedSkill[i];
			}

			gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelHP = characterStatLevelHP;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelGunPower = characterStatLevelGunPower;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelGunAiming = characterStatLevelGunAiming;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelMelee = characterStatLevelMelee;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelMeleeSpeed = characterStatLevelMeleeSpeed;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelReloadSpeed = characterStatLevelReloadSpeed;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelCounterPower = characterStatLevelCounterPower;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].characterStatLevelAgility = characterStatLevelAgility;

			gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeGunPower = boostResetTimeGunPower;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeGunStability = boostResetTimeGunStability;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeMeleePower = boostResetTimeMeleePower;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeEscapePower = boostResetTimeEscapePower;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeEmergencyPower = boostResetTimeEmergencyPower;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeReloadSpeed = boostResetTimeReloadSpeed;
			gameManager.storyGameCharacterData[characterDatabaseStatsID].boostResetTimeAgility = boostResetTimeAgility;

			for (int i = 0; i < skillEquipped.Length; ++i)
			{
				gameManager.storyGameCharacterData[characterDatabaseStatsID].skillEquipped[i] = skillEquipped[i];
			}
		}

		else if (gameManager.gameMode == 1)
		{
			gameManager.extraGameCharacterData[characterDatabaseStatsID].currentHealth = currentHealth;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].specialCondition = specialCondition;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].specialConditionCountdown = specialConditionCountdown;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].equipMainSlotID = equipMainSlotID;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].equipSubSlotID = equipSubSlotID;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].equipEmergencySlotID = equipEmergencySlotID;

			for (int i = 0; i < itemInInventoryID.Length; ++i)
			{
				gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryID[i] = itemInInventoryID[i];
				gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryQuantity[i] = itemInInventoryQuantity[i];
				gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel1[i] = itemInInventoryLevel1[i];
				gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel2[i] = itemInInventoryLevel2[i];
				gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel3[i] = itemInInventoryLevel3[i];
				gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel4[i] = itemInInventoryLevel4[i];
				gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel5[i] = itemInInventoryLevel5[i];
				gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryLevel6[i] = itemInInventoryLevel6[i];
				gameManager.extraGameCharacterData[characterDatabaseStatsID].itemInInventoryAttachedSkill[i] = itemInInventoryAttachedSkill[i];
			}

			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelHP = characterStatLevelHP;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelGunPower = characterStatLevelGunPower;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelGunAiming = characterStatLevelGunAiming;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelMelee = characterStatLevelMelee;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelMeleeSpeed = characterStatLevelMeleeSpeed;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelReloadSpeed = characterStatLevelReloadSpeed;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelCounterPower = characterStatLevelCounterPower;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].characterStatLevelAgility = characterStatLevelAgility;

			gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeGunPower = boostResetTimeGunPower;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeGunStability = boostResetTimeGunStability;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeMeleePower = boostResetTimeMeleePower;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeEscapePower = boostResetTimeEscapePower;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeEmergencyPower = boostResetTimeEmergencyPower;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeReloadSpeed = boostResetTimeReloadSpeed;
			gameManager.extraGameCharacterData[characterDatabaseStatsID].boostResetTimeAgility = boostResetTimeAgility;

			for (int i = 0; i < skillEquipped.Length; ++i)
			{
				gameManager.extraGameCharacterData[characterDatabaseStatsID].skillEquipped[i] = skillEquipped[i];
			}
		}
	}

	/// <summary>
	/// Destroys the emergency weapon and empties its inventory slot. Does nothing when no emergency
	/// slot is set.
	/// </summary>
	public void BreakEmergencyWeapon()
	{
		if (equipEmergencySlotID != -1)
		{
			if (equippedWeaponEmergency != null)
			{
				Destroy(equippedWeaponEmergency.gameObject);
			}

			itemInInventoryID[equipEmergencySlotID] = 0;
			itemInInventoryQuantity[equipEmergencySlotID] = 0;
			itemInInventoryLevel1[equipEmergencySlotID] = 0;
			itemInInventoryLevel2[equipEmergencySlotID] = 0;
			itemInInventoryLevel3[equipEmergencySlotID] = 0;
			itemInInventoryLevel4[equipEmergencySlotID] = 0;
			itemInInventoryLevel5[equipEmergencySlotID] = 0;
			itemInInventoryLevel6[equipEmergencySlotID] = 0;
			itemInInventoryAttachedSkill[equipEmergencySlotID] = 0;

			// If the sub role used the same slot, its weapon is destroyed and its slot ID reset as
			// well.
			if (equipSubSlotID == equipEmergencySlotID)
			{
				if (equippedWeaponSub != null)
				{
					Destroy(equippedWeaponSub.gameObject);
				}

				equipSubSlotID = -1;
			}

			equipEmergencySlotID = -1;
			if (uiBottom == null)
			{
				uiBottom = GameObject.FindObjectOfType<AbstractionMainUIBottom>();
			}

			if (uiBottom != null)
			{
				uiBottom.RefreshInventoryDisplayData();
			}
		}
	}

	/// <summary>
	/// Releases the grapple and the input lock at once, without timers, and resets TakeDamageType
	/// to 0.
	/// </summary>
	public void EndGrappling()
	{
		playerBehaviour.isGrappling = false;
		playerBehaviour.inputLock = false;
		playerBehaviour.playerAnimator.SetInteger("TakeDamageType", 0);
	}

	/// <summary>
	/// Clears every skillEquipped flag, then sets only permanentSkill's. When not 0, permanentSkill
	/// must be below the array length (85 by the field initializer).
	/// </summary>
	public void RefreshEquippedSkills()
	{
		//reset list of equipped skills
		for (int i = 0; i < skillEquipped.Length; i++)
		{
			skillEquipped[i] = false;
		}

		//force add any passive skills that should always be on
		if (permanentSkill != 0)
		{
			skillEquipped[permanentSkill] = true;
		}
	}

	public void RefreshEquippedSkillsFromSkillLinks()
	{

	}
	
	public void RefreshEquippedSkillsFromItemsInInventory()
	{
		
	}
}
