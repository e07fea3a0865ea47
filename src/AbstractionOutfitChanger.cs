/*
 * An outfit selection menu for the current character. OpenMenu fills the labels and visible slots
 * for gameManager.currentCharacterID, locks the player and ignores menu input for one second.
 * Update then fades the canvas and reads L/R to move the cursor, B to close and A to try the
 * change. A successful change records the slot in currentCharacterCostumeID, fades out, saves the
 * actor's data, sets the hub room and spawn point, and loads the loading scene two seconds later.
 * A locked outfit only shows the error message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AbstractionOutfitChanger : MonoBehaviour {
	
	public CanvasGroup canvasGroup;
    private AbstractionGameManager gameManager;
    private AbstractionCore core;
	public AbstractionControllableActor controllableActor;
	public AbstractionFadeTransitionManager fadeManager;
	public GameObject[] outfitSelection;
	public RectTransform[] outfitSelectionPosition;
	public RectTransform selectorGraphic;
	public Text[] textOutfitLabel;
	public Text[] textOutfitDescription;
	public GameObject errorMessage;
	public bool menuIsOpen;

	/// <summary>
	/// Highest selectable slot index for the current character, set by SetCharacterOutfitData.
	/// </summary>
	private int maxValue;
    private int selectedSlot;
    /// <summary>
    /// Blocks menu input; only ReleaseInputLock clears it, which OpenMenu schedules one second
    /// after opening.
    /// </summary>
    private bool lockInput;
    /// <summary>
    /// ProcessInput handles only mode 0.
    /// </summary>
    private int menuMode;

    private ElrilioControlLayer controlLayer;

    void ReleaseInputLock()
    {
        lockInput = false;
    }
	// Use this for initialization
	void Start ()
	{
        gameManager = AbstractionGameManager.Instance;
        controlLayer = gameManager.controlLayer;
    }
	
	// Update is called once per frame
	void Update ()
	{
		ProcessVisibility();
		
		if (menuIsOpen)
		{
			ProcessInput();
		}
	
	}
    /// <summary>
    /// Snaps the selector to the marker of the chosen slot; only slots 0 to 3 have markers.
    /// </summary>
    void RefreshSelectorCursorPosition()
    {
        if (selectedSlot == 0)
        {
            selectorGraphic.position = outfitSelectionPosition[0].position;
        }
        if (selectedSlot == 1)
        {
            selectorGraphic.position = outfitSelectionPosition[1].position;
        }
        if (selectedSlot == 2)
        {
            selectorGraphic.position = outfitSelectionPosition[2].position;
        }
        if (selectedSlot == 3)
        {
            selectorGraphic.position = outfitSelectionPosition[3].position;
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
            bool inputPressed = false;

			// L and R move within 0 to maxValue and stop at the ends; for a character with
			// maxValue 0 the cursor never moves.
			if (controlLayer.buttonPressed.L)
			{
				if (selectedSlot > 0)
				{
					selectedSlot --;
				}
				inputPressed = true;
			}
			if (controlLayer.buttonPressed.R)
			{
				if (selectedSlot < maxValue)
				{
					selectedSlot ++;
				}

				inputPressed = true;
			}
			
			if (inputPressed)
			{
				RefreshSelectorCursorPosition();
			}

			// B and A are read independently in the same frame; with both pressed, the menu closes
			// and the change is still attempted.
			if (controlLayer.buttonPressed.B)
			{
				CloseMenu();
			}

			if (controlLayer.buttonPressed.A)
			{
				AttemptChangeOutfit();
			}
			
			if (inputPressed)
			{
				//set the new location
				selectorGraphic.position = outfitSelectionPosition[selectedSlot].position;
			}   
        }
    }

    /// <summary>
    /// The selector is reset to slot 0 even when the menu is already open; the rest runs only when
    /// opening from closed.
    /// </summary>
    public void OpenMenu(AbstractionControllableActor inControllableActor)
    {
        selectorGraphic.position = outfitSelectionPosition[0].position;
		if (!menuIsOpen)
		{
			SetCharacterOutfitData();
			selectedSlot = 0;

			controllableActor = inControllableActor;

			menuIsOpen = true;

			// Menu input is ignored for one second after opening; any earlier pending release is
			// cancelled so the full delay applies.
			lockInput = true;

			CancelInvoke("ReleaseInputLock");
            Invoke("ReleaseInputLock", 1f);

			RefreshSelectorCursorPosition();

			menuMode = 0;

			errorMessage.SetActive(false);

			// Cancelling the player's pending ReleaseInputLock keeps a delayed unlock from freeing
			// player input while the menu is up.
			if (controllableActor != null)
			{
				controllableActor.playerBehaviour.CancelInvoke("ReleaseInputLock");
				controllableActor.playerBehaviour.inputLock = true;
			}
		}
	}
	/// <summary>
	/// Sets lockInput so no further menu input is processed until the next OpenMenu schedules its
	/// release.
	/// </summary>
	public void CloseMenu()
	{
		if (controllableActor != null)
		{
			controllableActor.playerBehaviour.inputLock = false;
		}
		menuIsOpen = false;
        lockInput = true;
	}
	/// <summary>
	/// Characters 0 to 2 get three options (maxValue 2) and characters 3 to 6 only slot 0. Slot 3
	/// is hidden in every case, and an ID outside 0 to 6 leaves the previous texts and visibility
	/// in place. Slot 0's label text is not changed here.
	/// </summary>
	void SetCharacterOutfitData()
	{
		if (gameManager.currentCharacterID == 0)
		{
			maxValue = 2;
			textOutfitDescription[0].text = "'Keep Yourself Alive' Jacket";

			textOutfitLabel[1].text = "Festival";
			textOutfitDescription[1].text = "Moose Steak Festival Shirt";

			textOutfitLabel[2].text = "Medieval";
			textOutfitDescription[2].text = "Costume for Medieval Fair";

			outfitSelection[0].SetActive(true);
			outfitSelection[1].SetActive(true);
			outfitSelection[2].SetActive(true);
			outfitSelection[3].SetActive(false);
		}

		if (gameManager.currentCharacterID == 1)
		{
			maxValue = 2;
			textOutfitDescription[0].text = "Breezy shirt and long pants";

			textOutfitLabel[1].text = "Festival";
			textOutfitDescription[1].text = "Moose Steak Festival Shirt";
			
			textOutfitLabel[2].text = "Cowgirl";
			textOutfitDescription[2].text = "Costume for Medieval Fair";
			
			outfitSelection[0].SetActive(true);
			outfitSelection[1].SetActive(true);
			outfitSelection[2].SetActive(true);
			outfitSelection[3].SetActive(false);
		}

		if (gameManager.currentCharacterID == 2)
		{
			maxValue = 2;
			textOutfitDescription[0].text = "Sheriff uniform";
			
			textOutfitLabel[1].text = "Festival";
			textOutfitDescription[1].text = "Moose Steak Festival Shirt";
			
			textOutfitLabel[2].text = "Disco Fever";
			textOutfitDescription[2].text = "Outfit for local monthly Disco Night";
			
			outfitSelection[0].SetActive(true);
			outfitSelection[1].SetActive(true);
			outfitSelection[2].SetActive(true);
			outfitSelection[3].SetActive(false);
		}

		if (gameManager.currentCharacterID == 3)
		{
			maxValue = 0;
			textOutfitDescription[0].text = "Mechanic's Tuxedo";
			
			outfitSelection[0].SetActive(true);
			outfitSelection[1].SetActive(false);
			outfitSelection[2].SetActive(false);
			outfitSelection[3].SetActive(false);
		}

		if (gameManager.currentCharacterID == 4)
		{
			maxValue = 0;
			textOutfitDescription[0].text = "Casual Clothes";
			
			outfitSelection[0].SetActive(true);
			outfitSelection[1].SetActive(false);
			outfitSelection[2].SetActive(false);
			outfitSelection[3].SetActive(false);
		}

		if (gameManager.currentCharacterID == 5)
		{
			maxValue = 0;
			textOutfitDescription[0].text = "Mascot Outfit";
			
			outfitSelection[0].SetActive(true);
			outfitSelection[1].SetActive(false);
			outfitSelection[2].SetActive(false);
			outfitSelection[3].SetActive(false);
		}

		if (gameManager.currentCharacterID == 6)
		{
			maxValue = 0;
			textOutfitDescription[0].text = "Nothing";
			
			outfitSelection[0].SetActive(true);
			outfitSelection[1].SetActive(false);
			outfitSelection[2].SetActive(false);
			outfitSelection[3].SetActive(false);
		}
	} 
    /// <summary>
    /// Fades at 10 units per second, about a tenth of a second for a full fade, then deactivates
    /// the canvas object once alpha reaches zero.
    /// </summary>
    void ProcessVisibility()
    {
		if (menuIsOpen)
		{
			if (!canvasGroup.gameObject.activeInHierarchy)
			{
				canvasGroup.gameObject.SetActive(true);
			}
			
			if (canvasGroup.alpha < 1f)
			{
				canvasGroup.alpha += 10f * Time.deltaTime;
			}
		}
		else
		{
			if (canvasGroup.alpha > 0f)
			{
				canvasGroup.alpha -= 10f * Time.deltaTime;
				
				if (canvasGroup.alpha <= 0f)
				{
					if (canvasGroup.gameObject.activeInHierarchy)
					{
						canvasGroup.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	/// <summary>
	/// Slot 0 is always allowed; slots 1 to 3 need the matching unlock flag for the current
	/// character to equal 1. For example, selectedSlot 2 with
	/// characterOutfit2Unlocked[currentCharacterID] == 0 only shows the error message.
	/// </summary>
	bool AttemptChangeOutfit()
    {
		bool returnInfo = false;

		if (selectedSlot == 0)
		{
			returnInfo = true;
		}
		if (selectedSlot == 1 && gameManager.characterOutfit1Unlocked[gameManager.currentCharacterID] == 1)
		{
			returnInfo = true;
		}
		if (selectedSlot == 2 && gameManager.characterOutfit2Unlocked[gameManager.currentCharacterID] == 1)
		{
			returnInfo = true;
		}
		if (selectedSlot == 3 && gameManager.characterOutfit3Unlocked[gameManager.currentCharacterID] == 1)
		{
			returnInfo = true;
		}

		if (gameManager.currentCharacterID == 0)
		{

		}

		
		if (returnInfo)
		{
			// The costume is stored before the actor's data is written back. The menu is then shut
			// with input locked while the fade plays during the two-second delay before ResetRoom.
			gameManager.currentCharacterCostumeID[gameManager.currentCharacterID] = selectedSlot;

			if (fadeManager != null)
			{
				fadeManager.TriggerFadeOut();
			}

			//save everything
			controllableActor.ApplyCharacterDataToGameData();
			
			gameManager.nextRoomToLoad = "frontierFightersHub";
			gameManager.spawnPointID = 1;
			menuIsOpen = false;
			lockInput = true;
			CancelInvoke("ReleaseInputLock");
			Invoke("ResetRoom", 2f);
		}
		else
		{
			errorMessage.SetActive(true);
		}
        
        return returnInfo;
    }
	/// <summary>
	/// Loads the loading scene; nextRoomToLoad and spawnPointID are set before this is invoked.
	/// </summary>
	void ResetRoom()
	{
		SceneManager.LoadScene("loadNextScene");
    }
}
