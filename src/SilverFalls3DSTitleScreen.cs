/*
 * Runs a five-row title menu. After a 2.5 s input lock, the D-pad or arrow keys move the row, the
 * selector eases toward that row's item, and A or space starts one of five preset games. Starting
 * a game writes the character, modes and next room into the shared game manager and fades out. Two
 * seconds later it loads a fixed intermediate scene, and input stays locked from then on. A
 * flashlight object is switched on 3 s after start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SilverFalls3DSTitleScreen : MonoBehaviour 
{
	private AbstractionGameManager gameManager;
	public AbstractionFadeTransitionManager fadeManager;
    
	public CanvasGroup[] menuGroups;
    public RectTransform[] itemsMainMenu;
    public RectTransform selector;

	/// <summary>
	/// ProcessInput and RefreshCursorPosition act only in mode 0.
	/// </summary>
	int menuModeCurrent = 0;
    int currentSelectorRow = 0;
    int currentSelectorColumn = 1;

    bool inputLock = false;
    
    public GameObject flashlightLight;

	ElrilioControlLayer controlLayer;

    // Use this for initialization
    void Start () 
	{
		// Input starts locked, but Update keeps easing the selector during the lock.
		ActivateInputLock (2.5f);
		gameManager = AbstractionGameManager.Instance;
		flashlightLight.SetActive (false);
		Invoke ("ActivateLightGraphic", 3.0f);

		controlLayer = gameManager.controlLayer;
    }
    
    // Update is called once per frame
    void Update () 
    {
        if(!inputLock)
			ProcessInput ();
        
		RefreshCursorPosition ();
    }
    
    void RefreshCursorPosition()
    {
        if(menuModeCurrent == 0)
        {
            // A lerp factor of 6·deltaTime closes a fixed share of the gap each frame, about 10%
            // at 60 fps. This eases the selector toward the item rather than snapping it there.
            selector.position = Vector3.Lerp(selector.position, itemsMainMenu[currentSelectorRow].position, 6.0f * Time.deltaTime);
        }
    }
    
    void ActivateLightGraphic()
    {
        flashlightLight.SetActive(true);
    }

    /// <summary>
    /// Cancelling first leaves only one pending release, so a new lock's delay replaces an older
    /// timer instead of being cut short by it.
    /// </summary>
    void ActivateInputLock(float inDelay)
    {
        inputLock = true;
        CancelInvoke("ReleaseInputLock");
        Invoke("ReleaseInputLock",inDelay);
    }

    void ReleaseInputLock()
    {
        inputLock = false;
    }
    
    void ProcessInput()
    {
		// Pad and keyboard are OR-ed together. buttonPressed lasts one frame, so holding the
		// button moves one row per press, not one row per frame.
		if(controlLayer.buttonPressed.DPadUp || Input.GetKeyDown("up"))
        {
            if(menuModeCurrent == 0)
            {
                if(currentSelectorRow > 0)
                    currentSelectorRow --;
            }
        }
        
        if(controlLayer.buttonPressed.DPadDown || Input.GetKeyDown("down"))
        {
            if(menuModeCurrent == 0)
            {
                // The row is clamped to 0–4 to match the five start branches, so itemsMainMenu
                // needs at least five entries.
                if(currentSelectorRow < 4)
                    currentSelectorRow ++;
            }
        }
        
        if(controlLayer.buttonPressed.A || Input.GetKeyDown("space")) 
        {
            if(menuModeCurrent == 0)
            {
                // Each start branch locks input and cancels any pending release, so the menu
                // cannot fire again before the scene changes.
                if(currentSelectorRow == 0)
                {
                    inputLock = true;
                    CancelInvoke("ReleaseInputLock");
                    fadeManager.TriggerFadeOut();
					gameManager.currentCharacterID = 0;
					gameManager.gameMode = 0;
                    gameManager.gameOverMode = 0;
                    gameManager.nextRoomToLoad = "gameplayPrologueRanch";
                    Invoke("StartGameplay",2.0f);
                }
                
                if(currentSelectorRow == 1)
                {
                    inputLock = true;
                    CancelInvoke("ReleaseInputLock");
                    fadeManager.TriggerFadeOut();
					gameManager.currentCharacterID = 4;
					// This row also sets character 4's costume, a named switch, two equip slots
					// and the first inventory slot before loading.
					gameManager.currentCharacterCostumeID[4] = 2;
					gameManager.gameMode = 0;
					gameManager.gameOverMode = 1;
					gameManager.SetSwitchStatusByName("ZCNotDefeated",true);
					gameManager.storyGameCharacterData[4].equipSubSlotID = 0; 
					gameManager.storyGameCharacterData[4].equipEmergencySlotID = 0; 
					gameManager.storyGameCharacterData[4].itemInInventoryID[0] = 46;
                    gameManager.storyGameCharacterData[4].itemInInventoryQuantity[0] = 46;
					gameManager.nextRoomToLoad = "gameplayZeroChapterInteriorHouseArnalt";
                    Invoke("StartGameplay",2.0f);
                }
                
                if(currentSelectorRow == 2)
                {
                    inputLock = true;
                    CancelInvoke("ReleaseInputLock");
                    fadeManager.TriggerFadeOut();
					gameManager.currentCharacterID = 2;
					gameManager.gameMode = 1;
                    gameManager.gameOverMode = 0;
                    gameManager.nextRoomToLoad = "frontierFightersHub";
                    Invoke("StartGameplay",2.0f);
                }

				if(currentSelectorRow == 3)
				{
					inputLock = true;
					CancelInvoke("ReleaseInputLock");
					fadeManager.TriggerFadeOut();
					gameManager.currentCharacterID = 2;
					gameManager.gameMode = 0;
					gameManager.gameOverMode = 0;
					gameManager.nextRoomToLoad = "gameplayInteriorMotelRoom1";
					Invoke("StartGameplay",2.0f);
				}

				if(currentSelectorRow == 4)
				{
					inputLock = true;
					CancelInvoke("ReleaseInputLock");
					fadeManager.TriggerFadeOut();
					gameManager.currentCharacterID = 4;
					gameManager.gameMode = 0;
					gameManager.gameOverMode = 0;
					gameManager.nextRoomToLoad = "gameplaySilverFallsOldTown";
					Invoke("StartGameplay",2.0f);
				}
            }
        }
    }
    
    /// <summary>
    /// Loads a fixed scene by name. The room to enter next is left in gameManager.nextRoomToLoad.
    /// </summary>
    void StartGameplay()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("loadNextSceneEmpty");
    }
}
