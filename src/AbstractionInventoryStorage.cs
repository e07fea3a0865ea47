/*
 * A storage menu that fades a canvas in and out and shows the contents of the current mode's item
 * box in its slots. OpenMenu records the actor and locks its player input, and CloseMenu releases
 * it. Each frame, Update fades the canvas and, while the menu is open, eases the scrollbar toward
 * the position given by scrollOffset. RefreshStorageDisplayData copies item sprites and quantities
 * from the game manager's item box arrays into the slot widgets.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractionInventoryStorage : MonoBehaviour 
{
    public Scrollbar scrollBar;
    private AbstractionGameManager gameManager;
    private AbstractionCore core;
	public bool menuIsOpen;

    /// <summary>
    /// Number of scroll steps; Start derives stepFactor and maxValue from it.
    /// </summary>
    public float contentAmount = 7;

	public CanvasGroup canvasGroup;

	public AbstractionControllableActor controllableActor;
	private AbstractionFadeTransitionManager fadeManager;

	public AbstractionInventorySlot[] storageSlots;
    public RectTransform[] rectTransformSlots;
    public RectTransform rectTransformStorageItems;
    public float targetStorageScrollBarValue;
    private float stepFactor;
    private int maxValue;
    public int scrollOffset;
    private DatabaseAbstractionInventoryItem targetItem;
    private DatabaseAbstractionInventoryItem selectedItem;
	// Use this for initialization
	void Start ()
	{
        // With contentAmount 7, stepFactor is about 0.143 and maxValue is 7.
        stepFactor = 1f / contentAmount;
        maxValue = Mathf.RoundToInt(contentAmount);
        fadeManager = FindObjectOfType<AbstractionFadeTransitionManager>();
        gameManager = AbstractionGameManager.Instance;
        core = AbstractionCore.Instance;
	}
	
	// Update is called once per frame
	void Update () 
    {
        ProcessVisibility();

		if (menuIsOpen)
		{
			ProcessInput();
            ProcessScrollbarPosition();
		}
	}

    /// <summary>
    /// Maps scrollOffset to an inverted scrollbar value and eases toward it. For offset 2 the
    /// target is 1 - 2 × 0.143 ≈ 0.714, and each frame closes 4 × deltaTime of the remaining gap.
    /// </summary>
    void ProcessScrollbarPosition()
    {
        float targetPosition = scrollOffset;

        targetPosition = targetPosition * stepFactor;

        scrollBar.value = Mathf.Lerp(scrollBar.value, 1f - targetPosition, 4 * Time.deltaTime);

    }

	void ProcessInput()
	{
	}

	/// <summary>
	/// Fades alpha at 3 units per second, about a third of a second for a full fade, and
	/// deactivates the canvas object once alpha reaches zero so it stops rendering.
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
				canvasGroup.alpha += 3f * Time.deltaTime;
			}
		}
		else
		{
			if (canvasGroup.alpha > 0f)
			{
				canvasGroup.alpha -= 3f * Time.deltaTime;
				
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
	/// Exits when no actor is set. The game manager is fetched here in case Start has not run yet.
	/// </summary>
	public void RefreshStorageDisplayData()
	{
        if (controllableActor == null)
        {
            return;
        }
        if (gameManager == null)
        {
            gameManager = AbstractionGameManager.Instance;
        }
        // Walks the slots in order and stops at the first slot past the end of the selected item
        // box (36 story, 80 EX). If gameMode is neither 0 nor 1, the ID stays 0 and every slot is
        // cleared.
        for (int i = 0; i < storageSlots.Length; i++)
        {
            int inItemID = 0;
            int inQuantity = 0;
            if (gameManager.gameMode == 0)
            {
                if (i < gameManager.itemBoxItemID.Length)
                {
                    inItemID = gameManager.itemBoxItemID[i];
                    inQuantity = gameManager.itemBoxItemQuantity[i];
                }
                else
                {
                    return;
                }
            } 
            else if (gameManager.gameMode == 1)
            {
                if (i < gameManager.itemBoxEXItemID.Length)
                {
                    inItemID = gameManager.itemBoxEXItemID[i];
                    inQuantity = gameManager.itemBoxEXItemQuantity[i];
                }
                else
                {
                    return;
                }
            }
            // An item ID of 0 is treated as an empty slot.
            if (inItemID == 0)
            {
                storageSlots[i].ClearContents();
            }
            else
            {
                targetItem = core.databaseItems[inItemID];
                bool displayItemQuantityCondition = false;

                // Only consumables, main weapons and ammunition show a quantity.
                if (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Consumable)
                {
                    displayItemQuantityCondition = true;
                }
                if (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.MainWeapon)
                {
                    displayItemQuantityCondition = true;
                }
                if (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Ammunition)
                {
                    displayItemQuantityCondition = true;
                }

                storageSlots[i].SetNewContents(targetItem.itemSprite, inQuantity, displayItemQuantityCondition);
            }
        }
	}
    /// <summary>
    /// Ignored while already open. Pending ReleaseInputLock calls on the player are cancelled
    /// before locking, so a delayed unlock cannot free player input while the menu is showing.
    /// </summary>
    public void OpenMenu(AbstractionControllableActor inControllableActor)
	{
		if (!menuIsOpen)
		{
			controllableActor = inControllableActor;
			menuIsOpen = true;
		
			if (controllableActor != null)
			{
				controllableActor.playerBehaviour.CancelInvoke("ReleaseInputLock");
				controllableActor.playerBehaviour.inputLock = true;
			}
		}
	}
	/// <summary>
	/// Unlocks player input whether or not the menu was open.
	/// </summary>
	public void CloseMenu()
	{
		if (controllableActor != null)
		{
			controllableActor.playerBehaviour.inputLock = false;
		}

		menuIsOpen = false;
	}
}
