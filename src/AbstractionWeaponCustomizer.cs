/*
 * Drives a weapon upgrade menu for one inventory slot. It fades a canvas in and out and moves a
 * cursor over a two-column, three-row grid of six stats. On confirmation it spends currency, plus
 * an upgrade part from level 10 on, to raise the chosen stat level stored on the actor. Callers
 * are expected to call OpenMenu with the actor, then SetInventorySlot, which loads the item
 * definition and fills the stat panel. Input runs in two modes, grid browsing and a confirmation
 * window, and timed input locks keep one press from carrying over between screens.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractionWeaponCustomizer : MonoBehaviour 
{
	/// <summary>
	/// Item menu panel that control is handed back to; CloseMenu toggles it and sets its flags.
	/// </summary>
	public AbstractionMainUIBottom uiBottom;
	private AbstractionCore core;	
	
	
	public AbstractionItemStat[] itemStats;
	/// <summary>
	/// Each stat has a display widget and a RectTransform whose position the selector cursor snaps
	/// to.
	/// </summary>
	public AbstractionItemStat itemStatPower;
	public RectTransform positionPower;
	public AbstractionItemStat itemStatReload;
	public RectTransform positionReload;
	public AbstractionItemStat itemStatForce;
	public RectTransform positionForce;
	public AbstractionItemStat itemStatPiercing;
	public RectTransform positionPiercing;
	public AbstractionItemStat itemStatFireRate;
	public RectTransform positionFireRate;
	public AbstractionItemStat itemStatCapacity;
	public RectTransform positionCapacity;
	
	public Image imageItemIcon;
	public Text textItemName;
	public Text textAbilityName;
	public Text textAbilityDescription;
	public Text textDescription;
	
	[Header("Upgrade Confirmation")]
	public GameObject upgradeConfirmationWindow;
	public GameObject messageWindow;
	public Text textErrorMessage;	
	public Text upgradeCurrency;
	public Text upgradeText;
	public Text upgradePrice;
	public Text upgradeSpecialMaterial;
	public Text upgradeSpecialPrice;
	
	/// <summary>
	/// While true, Update reads input and fades the canvas in; while false, the canvas fades out
	/// and input is ignored.
	/// </summary>
	public bool menuIsOpen;
	public CanvasGroup canvasGroup;
	
	private AbstractionGameManager gameManager;
	public int currentSelection;
	
	public AbstractionControllableActor controllableActor;
	/// <summary>
	/// Slot index into the actor's parallel per-slot arrays: item ID, attached skill and the six
	/// level arrays.
	/// </summary>
	public int selectedInventoryItem;
	
	/// <summary>
	/// Definition looked up from the core item database in SetInventorySlot; while it is null the
	/// stat panel is not filled and no upgrade is attempted.
	/// </summary>
	private DatabaseAbstractionInventoryItem inventoryItem;
	
	/// <summary>
	/// Cursor grid coordinates: row 0 to 2 and column 0 to 1, clamped in ProcessInput.
	/// </summary>
	public int selectedRow;
	public int selectedColumn;
	
	public RectTransform selectorCursor;
	
	/// <summary>
	/// 0 browses the stat grid, 1 means the upgrade confirmation window is open.
	/// </summary>
	private int menuMode;
	
	/// <summary>
	/// Stat index used for pricing and upgrading: 0 Power, 1 Reload, 2 Force, 3 Piercing, 4 Fire
	/// Rate, 5 Capacity, backed by itemInInventoryLevel1 to Level6 in that order. It is set only
	/// from the cursor position.
	/// </summary>
	private int selectedStat;
	
	/// <summary>
	/// Set for a short time after opening the menu or closing the confirmation window;
	/// ReleaseInputLock clears it through Invoke.
	/// </summary>
	private bool lockInput;
	
	void ReleaseInputLock()
	{
		lockInput = false;
	}
	
	private ElrilioControlLayer controlLayer;
	
	// Use this for initialization
	void Start () 
	{
		// The singletons are cached here, so OpenMenu and the other methods need Start to have run
		// first.
		core = AbstractionCore.Instance;		
		gameManager = AbstractionGameManager.Instance;
		
		
		menuIsOpen = false;
		
		controlLayer = gameManager.controlLayer;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Visibility is processed even while closed so the fade-out keeps running after CloseMenu.
		ProcessVisibility();
		
		if (menuIsOpen)
		{
			ProcessInput();
		}
	}
	
	/// <summary>
	/// Maps the grid cell to a stat. The on-screen order differs from the stat indices: column 0
	/// row 1 is Force (stat 2) and column 1 row 0 is Fire Rate (stat 4). A cell outside the grid
	/// leaves both the cursor and selectedStat unchanged.
	/// </summary>
	void RefreshSelectorCursorPosition()
	{
		if (selectedColumn == 0)
		{
			if (selectedRow == 0)
			{
				selectorCursor.transform.position = positionPower.transform.position;
				selectedStat = 0;
			}
			if (selectedRow == 1)
			{
				selectorCursor.transform.position = positionForce.transform.position;		
				selectedStat = 2;
			}
			if (selectedRow == 2)
			{
				selectorCursor.transform.position = positionReload.transform.position;				
				selectedStat = 1;
			}			
		}
		else
		if (selectedColumn == 1)
		{
			if (selectedRow == 0)
			{
				selectorCursor.transform.position = positionFireRate.transform.position;		
				selectedStat = 4;
			}
			if (selectedRow == 1)
			{
				selectorCursor.transform.position = positionPiercing.transform.position;	
				selectedStat = 3;
			}
			if (selectedRow == 2)
			{
				selectorCursor.transform.position = positionCapacity.transform.position;		
				selectedStat = 5;
			}				
		}	
	}
	
	void ProcessInput()
	{
		if (lockInput)
		{
			return;
		}
		
		if (menuMode == 0)
		{
			// Collects all four directions so the cursor is refreshed at most once per frame.
			bool cursorMoved = false;

			if (controlLayer.buttonPressed.DPadLeft)
			{
				if (selectedColumn > 0)
				{
					selectedColumn--;
				}
				// Marked as moved even at the grid edge; the refresh then just re-places the
				// cursor on the same cell.
				cursorMoved = true;			
			}
			
			if (controlLayer.buttonPressed.DPadRight)
			{
				if (selectedColumn < 1)
				{
					selectedColumn++;
				}
				cursorMoved = true;							
			}
			
			if (controlLayer.buttonPressed.DPadUp)
			{
				if (selectedRow > 0)
				{
					selectedRow--;
				}
				cursorMoved = true;							
			}
			
			if (controlLayer.buttonPressed.DPadDown)
			{
				if (selectedRow < 2)
				{
					selectedRow++;
				}
				cursorMoved = true;							
			}	

			if (cursorMoved)
			{
				RefreshSelectorCursorPosition();				
			}	
			
			// In grid mode B closes the whole menu.
			if (controlLayer.buttonPressed.B)
			{
				CloseMenu();			
			}		

			// A switches menuMode to 1; the else-if below keeps that same press from also
			// confirming in this frame.
			if (controlLayer.buttonPressed.A)
			{
				OpenConfirmationWindow();					
			}			
		}
		else
		if (menuMode == 1)
		{
			if (controlLayer.buttonPressed.B)
			{
				CloseConfirmationWindow();							
			}		

			// Confirming tries the upgrade and then closes the window whether or not it succeeded;
			// an error message stays up on its own timer.
			if (controlLayer.buttonPressed.A)
			{
				AttemptUpdateStatSingle();
				CloseConfirmationWindow();						
			}						
		}
	}
	
	/// <summary>
	/// Shows the price for the selected stat and hides any leftover error message together with its
	/// pending hide timer.
	/// </summary>
	void OpenConfirmationWindow()
	{
		menuMode = 1;
		upgradeConfirmationWindow.SetActive(true);
		RefreshUpdateText();
		
		messageWindow.SetActive(false);
		CancelInvoke("HideErrorMessage");		
	}
	
	void CloseConfirmationWindow()
	{
		// Back to grid mode; selectedStat and the cursor cell are kept.
		menuMode = 0;
		upgradeConfirmationWindow.SetActive(false);	

		// The grid ignores input for 0.3 seconds after the window closes.
		lockInput = true;
		Invoke("ReleaseInputLock", 0.3f);		
	}
	
	void CloseMenu()
	{
		// Clearing this stops input processing at once and starts the fade-out in
		// ProcessVisibility.
		menuIsOpen = false;
		
		if (uiBottom.menuOpen)
		{
			uiBottom.OpenCloseItemMenu();
		}

		uiBottom.OpenCloseItemMenu();		
		
		//This is so item manipulation can take place.
		uiBottom.weaponCustomizerOpen = true;
		//the character should have its control restored.
		uiBottom.unlockPlayerWhenClosed = true;
	}
	
	void ProcessVisibility()
	{
		if (menuIsOpen)
		{
			if (!canvasGroup.gameObject.activeInHierarchy)
			{
				canvasGroup.gameObject.SetActive(true);
			}		
			
			if (canvasGroup.alpha < 1.0f)
			{
				// Fades at 3 per second, so a full fade takes about a third of a second.
				canvasGroup.alpha += (3f) * Time.deltaTime;
			}		
		}
		else
		{
			if (canvasGroup.alpha > 0.0f)
			{
				canvasGroup.alpha -= (3f) * Time.deltaTime;

				// The object is deactivated only once alpha reaches zero, so the fade-out stays
				// visible until it ends.
				if (canvasGroup.alpha <= 0.0f)
				if (canvasGroup.gameObject.activeInHierarchy)
				{
					canvasGroup.gameObject.SetActive(false);
				}			
			}
		}
	}
	
	/// <summary>
	/// Does nothing while already open. Resets the cursor to Power, returns to grid mode and locks
	/// this menu's input for one second.
	/// </summary>
	public void OpenMenu(AbstractionControllableActor inControllableActor)
	{
		if (!menuIsOpen)
		{
			currentSelection = gameManager.currentCharacterID;
			
			controllableActor = inControllableActor;
			
			menuIsOpen = true;

			lockInput = true;
			Invoke("ReleaseInputLock", 1f);
			
			selectedRow = 0;
			selectedColumn = 0;
			selectedStat = 0;
			
			RefreshSelectorCursorPosition();
			
			menuMode = 0;

			upgradeConfirmationWindow.SetActive(false);

			if (controllableActor != null)
			{
				// Cancelling the player's pending ReleaseInputLock before setting the lock keeps
				// an earlier scheduled release from unlocking the player while the menu is open.
				controllableActor.playerBehaviour.CancelInvoke("ReleaseInputLock");
				controllableActor.playerBehaviour.inputLock = true;	
			}			
		}
	}	

	/// <summary>
	/// Needs controllableActor from OpenMenu; the slot's item ID indexes core.databaseItems, and
	/// the stat panel is rebuilt from that entry.
	/// </summary>
	public void SetInventorySlot(int inItemSlot)
	{
		selectedInventoryItem = inItemSlot;

		inventoryItem = core.databaseItems[controllableActor.itemInInventoryID[selectedInventoryItem]];
		RefreshItemStats();
	}

	void RefreshItemStats()
	{
		//This pertains currency that can be used to update weapons.
		if (gameManager.gameMode == 0)
		{
			// Game mode 0 shows the main currency and any other mode shows the EX currency, the
			// same choice AttemptUpdateStatSingle makes when charging.
			upgradeCurrency.text = gameManager.currencyMainPrimary.ToString();
		}	
		else
		{
			upgradeCurrency.text = gameManager.currencyEXPrimary.ToString();
		}	
		

		// Without a loaded item only the currency text is updated.
		if (inventoryItem != null)
		{	
			textAbilityName.text = core.databaseSkills[controllableActor.itemInInventoryAttachedSkill[selectedInventoryItem]].skillName;
			textAbilityDescription.text = core.databaseSkills[controllableActor.itemInInventoryAttachedSkill[selectedInventoryItem]].skillDescription;	
		
			// Each value comes from the item definition at the slot's current level for that stat.
			int calculatedDamage = inventoryItem.GetCalculatedDamage(controllableActor.itemInInventoryLevel1[selectedInventoryItem]);
			float calculatedReload = inventoryItem.GetCalculatedReloadTime(controllableActor.itemInInventoryLevel2[selectedInventoryItem]);
			// Force is scaled by 10 and rounded up for display: 1.25 becomes 12.5 and shows as 13.
			int calculatedForce = Mathf.CeilToInt(inventoryItem.GetCalculatedForce(controllableActor.itemInInventoryLevel3[selectedInventoryItem]) * 10f);
			int calculatedPiercing = inventoryItem.GetCalculatedPiercing(controllableActor.itemInInventoryLevel4[selectedInventoryItem]);
			float calculatedRecycle = inventoryItem.GetCalculatedRecycleTime(controllableActor.itemInInventoryLevel5[selectedInventoryItem]);
			int calculatedMaxSize = inventoryItem.GetCalculatedMaxStackSize(controllableActor.itemInInventoryLevel6[selectedInventoryItem]);
			
			itemStatPower.SetStatStatValueText(calculatedDamage.ToString());
			itemStatReload.SetStatStatValueText(calculatedReload.ToString() + "s");
			itemStatForce.SetStatStatValueText(calculatedForce.ToString());
			itemStatPiercing.SetStatStatValueText(calculatedPiercing.ToString());
			itemStatFireRate.SetStatStatValueText(calculatedRecycle.ToString() + "s");
			itemStatCapacity.SetStatStatValueText(calculatedMaxSize.ToString());		

			// Bars take level divided by 10, so level 5 gives 0.5 and level 10 gives 1; levels
			// from 11 to 20 give values above 1.
			itemStatPower.SetStatBarValue(controllableActor.itemInInventoryLevel1[selectedInventoryItem] / 10f);		
			itemStatReload.SetStatBarValue(controllableActor.itemInInventoryLevel2[selectedInventoryItem] / 10f);		
			itemStatForce.SetStatBarValue(controllableActor.itemInInventoryLevel3[selectedInventoryItem] / 10f);		
			itemStatPiercing.SetStatBarValue(controllableActor.itemInInventoryLevel4[selectedInventoryItem] / 10f);		
			itemStatFireRate.SetStatBarValue(controllableActor.itemInInventoryLevel5[selectedInventoryItem] / 10f);		
			itemStatCapacity.SetStatBarValue(controllableActor.itemInInventoryLevel6[selectedInventoryItem] / 10f);						
			
			
			textItemName.text = inventoryItem.itemName;
			imageItemIcon.sprite = inventoryItem.itemSprite;
		}
	}

	/// <summary>
	/// Buys one level of selectedStat. The funds check runs before the level-cap checks, so at
	/// level 20 with too little currency the message is "Insufficient Funds" rather than the cap
	/// message.
	/// </summary>
	void AttemptUpdateStatSingle()
	{
		if (inventoryItem == null)
		{
			return;
		}
		
		// The price is the item's upgrade cost at the stat's current level; this first value is
		// replaced by the matching branch below for every selectedStat from 0 to 5.
		int totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel1[selectedInventoryItem]);
		
		//Logic that selects Calculated Cost based on the stat
		if (selectedStat == 0)
		{
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel1[selectedInventoryItem]);			
		}		

		if (selectedStat == 4)
		{
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel5[selectedInventoryItem]);			
		}			
		if (selectedStat == 2)
		{
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel3[selectedInventoryItem]);			
		}		
		if (selectedStat == 3)
		{
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel4[selectedInventoryItem]);			
		}		
		if (selectedStat == 1)
		{
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel2[selectedInventoryItem]);			
		}		
		
		if (selectedStat == 5)
		{
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel6[selectedInventoryItem]);			
		}
		
		
		// A ref local, so subtracting from currency changes the game manager's field for the
		// current mode directly.
		ref int currency = ref (gameManager.gameMode == 0 ? ref gameManager.currencyMainPrimary : ref gameManager.currencyEXPrimary);
		//Check if there's enough money
		if (currency >= totalPrice)
		{
			//If money, then proceed with the following stats...
			//HERE BE BIG STATS BLOCK
			//POWER
			if (selectedStat == 0)
			{
				// Below level 10 an upgrade costs currency only; levels 10 to 19 also take one
				// upgrade part of the stat's own kind; 20 or more is refused. At level 12 with
				// currencyUpgradeParts1 at 0, nothing is spent and the parts message shows.
				if (controllableActor.itemInInventoryLevel1[selectedInventoryItem] < 10)
				{
					//Can upgrade no problem, proceed
					currency -= totalPrice;
					//Upgrade stat
					controllableActor.itemInInventoryLevel1[selectedInventoryItem] += 1;	
					
					// Redraws the stat panel so the new level and value show at once.
					PerformStatBoostEffect();					
				}
				else
				if (controllableActor.itemInInventoryLevel1[selectedInventoryItem] < 20)
				{
					//Check if there's enough upgrade parts. Can upgrade but need materials
					//Advanced items can only be upgraded to 20.
					if (gameManager.currencyUpgradeParts1 > 0)
					{
						//Has enough materials. Upgrade at a price.
						currency -= totalPrice;
						gameManager.currencyUpgradeParts1 --;
						controllableActor.itemInInventoryLevel1[selectedInventoryItem] += 1;							
					
						PerformStatBoostEffect();							
					}
					else
					{
						//Cannot upgrade! Missing materials!
						ShowErrorMessage("Insufficient Upgrade Parts.");
					}
				}
				else
				{
					//Cannot upgrade.
					ShowErrorMessage("This Parameter cannot be upgraded any further.");				
				}			
			}
			
			//RATE OF FIRE
			if (selectedStat == 4)
			{
				// Same rules as Power, using Level5 and currencyUpgradeParts5.
				if (controllableActor.itemInInventoryLevel5[selectedInventoryItem] < 10)
				{
					//Can upgrade no problem, proceed
					currency -= totalPrice;
					//Upgrade stat
					controllableActor.itemInInventoryLevel5[selectedInventoryItem] += 1;		
					
					PerformStatBoostEffect();						
				}			
				else
				if (controllableActor.itemInInventoryLevel5[selectedInventoryItem] < 20)
				{
					//Check if there's enough upgrade parts. Can upgrade but need materials
					//Advanced items can only be upgraded to 20.
					if (gameManager.currencyUpgradeParts5 > 0)
					{
						//Has enough materials. Upgrade at a price.
						currency -= totalPrice;
						gameManager.currencyUpgradeParts5 --;
						controllableActor.itemInInventoryLevel5[selectedInventoryItem] += 1;							
					
						PerformStatBoostEffect();							
					}
					else
					{
						//Cannot upgrade! Missing materials!
						ShowErrorMessage("Insufficient Upgrade Parts.");
					}
				}
				else
				{
					//Cannot upgrade.
					ShowErrorMessage("This Parameter cannot be upgraded any further.");				
				}
			}
			
			//FORCE
			if (selectedStat == 2)
			{
				// Same rules, using Level3 and currencyUpgradeParts3.
				if (controllableActor.itemInInventoryLevel3[selectedInventoryItem] < 10)
				{
					//Can upgrade no problem, proceed
					currency -= totalPrice;
					//Upgrade stat
					controllableActor.itemInInventoryLevel3[selectedInventoryItem] += 1;		
					
					PerformStatBoostEffect();						
				}
				else
				if (controllableActor.itemInInventoryLevel3[selectedInventoryItem] < 20)
				{
					//Check if there's enough upgrade parts. Can upgrade but need materials
					//Advanced items can only be upgraded to 20.
					if (gameManager.currencyUpgradeParts3 > 0)
					{
						//Has enough materials. Upgrade at a price.
						currency -= totalPrice;
						gameManager.currencyUpgradeParts3 --;
						controllableActor.itemInInventoryLevel3[selectedInventoryItem] += 1;							
					
						PerformStatBoostEffect();							
					}
					else
					{
						//Cannot upgrade! Missing materials!
						ShowErrorMessage("Insufficient Upgrade Parts.");
					}
				}
				else
				{
					//Cannot upgrade.
					ShowErrorMessage("This Parameter cannot be upgraded any further.");				
				}
			}			
			
			//PIERCING
			if (selectedStat == 3)
			{
				// Same rules, using Level4 and currencyUpgradeParts4.
				if (controllableActor.itemInInventoryLevel4[selectedInventoryItem] < 10)
				{
					//Can upgrade no problem, proceed
					currency -= totalPrice;
					//Upgrade stat
					controllableActor.itemInInventoryLevel4[selectedInventoryItem] += 1;	
					
					PerformStatBoostEffect();						
				}
				else
				if (controllableActor.itemInInventoryLevel4[selectedInventoryItem] < 20)
				{
					//Check if there's enough upgrade parts. Can upgrade but need materials
					//Advanced items can only be upgraded to 20.
					if (gameManager.currencyUpgradeParts4 > 0)
					{
						//Has enough materials. Upgrade at a price.
						currency -= totalPrice;
						gameManager.currencyUpgradeParts4 --;
						controllableActor.itemInInventoryLevel4[selectedInventoryItem] += 1;					
					
						PerformStatBoostEffect();							
					}
					else
					{
						//Cannot upgrade! Missing materials!
						ShowErrorMessage("Insufficient Upgrade Parts.");
					}
				}
				else
				{
					//Cannot upgrade.
					ShowErrorMessage("This Parameter cannot be upgraded any further.");				
				}			
			}	
			
			//RELOAD
			if (selectedStat == 1)
			{
				// Same rules, using Level2 and currencyUpgradeParts2.
				if (controllableActor.itemInInventoryLevel2[selectedInventoryItem] < 10)
				{
					//Can upgrade no problem, proceed
					currency -= totalPrice;
					//Upgrade stat
					controllableActor.itemInInventoryLevel2[selectedInventoryItem] += 1;		
					
					PerformStatBoostEffect();						
				}
				else
				if (controllableActor.itemInInventoryLevel2[selectedInventoryItem] < 20)
				{
					//Check if there's enough upgrade parts. Can upgrade but need materials
					//Advanced items can only be upgraded to 20.
					if (gameManager.currencyUpgradeParts2 > 0)
					{
						//Has enough materials. Upgrade at a price.
						currency -= totalPrice;
						gameManager.currencyUpgradeParts2 --;
						controllableActor.itemInInventoryLevel2[selectedInventoryItem] += 1;							
					
						PerformStatBoostEffect();							
					}
					else
					{
						//Cannot upgrade! Missing materials!
						ShowErrorMessage("Insufficient Upgrade Parts.");
					}
				}
				else
				{
					//Cannot upgrade.
					ShowErrorMessage("This Parameter cannot be upgraded any further.");				
				}
			}			
			
			//CAPACITY
			if (selectedStat == 5)
			{
				// Same rules, using Level6 and currencyUpgradeParts6.
				if (controllableActor.itemInInventoryLevel6[selectedInventoryItem] < 10)
				{
					//Can upgrade no problem, proceed
					currency -= totalPrice;
					//Upgrade stat
					controllableActor.itemInInventoryLevel6[selectedInventoryItem] += 1;		
					
					PerformStatBoostEffect();						
				}
				else
				if (controllableActor.itemInInventoryLevel6[selectedInventoryItem] < 20)
				{
					//Check if there's enough upgrade parts. Can upgrade but need materials
					//Advanced items can only be upgraded to 20.
					if (gameManager.currencyUpgradeParts6 > 0)
					{
						//Has enough materials. Upgrade at a price.
						currency -= totalPrice;
						gameManager.currencyUpgradeParts6 --;
						controllableActor.itemInInventoryLevel6[selectedInventoryItem] += 1;							
					
						PerformStatBoostEffect();							
					}
					else
					{
						//Cannot upgrade! Missing materials!
						ShowErrorMessage("Insufficient Upgrade Parts.");
					}
				}
				else
				{
					//Cannot upgrade.
					ShowErrorMessage("This Parameter cannot be upgraded any further.");				
				}			
			}	
		}
		else
		{
			//If no money, do not change stats, show an error message, go back.
			ShowErrorMessage("Insufficient Funds.");
		}
	}	

	/// <summary>
	/// Needs inventoryItem to be set. The text names the level after the upgrade, and the price is
	/// the cost at the current level, the same value AttemptUpdateStatSingle charges. It runs only
	/// when the window opens.
	/// </summary>
	void RefreshUpdateText()
	{
		int totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel1[selectedInventoryItem]);
		
		if (selectedStat == 0)
		{			
			// The level shown is the level after the upgrade.
			upgradeText.text = "Upgrade Power to Level " + (controllableActor.itemInInventoryLevel1[selectedInventoryItem] + 1);
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel1[selectedInventoryItem]);			
		}		
		
		if (selectedStat == 4)
		{
			upgradeText.text = "Upgrade Fire Rate to Level " + (controllableActor.itemInInventoryLevel5[selectedInventoryItem] + 1);
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel5[selectedInventoryItem]);			
		}				
		
		if (selectedStat == 2)
		{
			upgradeText.text = "Upgrade Force to Level " + (controllableActor.itemInInventoryLevel3[selectedInventoryItem] + 1);
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel3[selectedInventoryItem]);			
		}		
		
		if (selectedStat == 3)
		{
			upgradeText.text = "Upgrade Piercing to Level " + (controllableActor.itemInInventoryLevel4[selectedInventoryItem] + 1);
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel4[selectedInventoryItem]);			
		}		
		
		if (selectedStat == 1)
		{
			upgradeText.text = "Upgrade Reload to Level " + (controllableActor.itemInInventoryLevel2[selectedInventoryItem] + 1);
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel2[selectedInventoryItem]);			
		}		
		
		if (selectedStat == 5)
		{
			upgradeText.text = "Upgrade Capacity to Level " + (controllableActor.itemInInventoryLevel6[selectedInventoryItem] + 1);
			totalPrice = inventoryItem.GetCalculatedCostForStatUpgrade(controllableActor.itemInInventoryLevel6[selectedInventoryItem]);			
		}		
		
		upgradePrice.text = totalPrice.ToString();
		
	}
	
	/// <summary>
	/// After a successful upgrade, redraws the stat panel and the currency text.
	/// </summary>
	void PerformStatBoostEffect()
	{
		RefreshItemStats();
	}
	
	/// <summary>
	/// Cancelling first restarts the 1.5 second timer, so each repeated error stays visible for the
	/// full time.
	/// </summary>
	void ShowErrorMessage(string inMessage)
	{
		messageWindow.SetActive(true);
		textErrorMessage.text = inMessage;
		
		CancelInvoke("HideErrorMessage");
		
		Invoke("HideErrorMessage", 1.5f);
	}
	
	/// <summary>
	/// Reached through Invoke from ShowErrorMessage and called directly by nothing else here.
	/// </summary>
	void HideErrorMessage()
	{
		messageWindow.SetActive(false);
		CancelInvoke("HideErrorMessage");				
	}
}
