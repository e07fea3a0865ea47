/*
 * Shows one line of text through the AbstractionEventCore on the same object, started from an
 * EventInteractivePrompt. Stage 0 shows the text, optionally turns on cinematic bars and plays
 * music, then moves to stage 1. Stage 1 counts the displayTime timer down and, at zero, hides the
 * text, grants any item or currency, applies the finish lists and switch, and calls
 * DeactivateEvent.
 */
using UnityEngine;

public class EventSingleLineOnContact : MonoBehaviour
{
    private AbstractionEventCore eventcore;

    private AbstractionGameManager gameManager;

    /// <summary>
    /// When true, the finish lists and switch are applied only after an item pickup succeeds.
    /// </summary>
    public bool objectActivateRequiresItemPickup;

    public GameObject[] deactivateOnFinish;

    public GameObject[] activateOnFinish;

    public string setStringNameOnSuccess;

    /// <summary>
    /// Shown immediately on activation, with no lead-in delay.
    /// </summary>
    public string dialogueText = string.Empty;

    private AudioClip[] audioclips;
    public float displayTime = 5f;
    public EventInteractivePrompt eventPrompt;
    public AudioClip newMusic;
    /// <summary>
    /// Only turns the bars on. The finish code turns them off regardless of this flag.
    /// </summary>
    public bool displayCinematicBars;

    private void Start()
    {
        eventcore = base.gameObject.GetComponent<AbstractionEventCore>();
        gameManager = AbstractionGameManager.Instance;
    }

    private void Update()
    {
        if (gameManager.paused)
        {
            return;
        }

        // The prompt is accepted only at a 0 delay, and 3 is then written so the same check fails
        // until it returns to 0.
        if (eventPrompt != null && eventPrompt.promptActivated && eventPrompt.timeDelayInteraction == 0f)
        {
            eventPrompt.timeDelayInteraction = 3f;
            eventPrompt.promptActivated = false;
            eventcore.ActivateEvent();
        }

        if (!eventcore.eventIsActivated)
        {
            return;
        }

        // Runs once per activation and falls through into the stage 1 countdown in the same frame.
        if (eventcore.eventStage == 0)
        {
            eventcore.SetNewPrimaryText(dialogueText);
            eventcore.gameManager.manager_topUI.textBottom.enabled = true;
            eventcore.timeToNextStep = displayTime;
            eventcore.eventStage = 1;
            if (displayCinematicBars)
            {
                eventcore.gameManager.displayCinematicBars = true;
            }

            if (newMusic != null)
            {
                gameManager.PlayMusic(newMusic);
            }
        }

        if (eventcore.eventStage != 1)
        {
            return;
        }

        // Remainders under 0.01 snap to 0 so the exact-zero test below can trigger.
        if (eventcore.timeToNextStep > 0f)
        {
            eventcore.timeToNextStep -= Time.deltaTime;
            if (eventcore.timeToNextStep < 0.01f)
            {
                eventcore.timeToNextStep = 0f;
            }
        }

        if (!(eventcore.timeToNextStep == 0f))
        {
            return;
        }

        // Text other than the literal "dialogueText" hides the box and bars. That exact text is
        // only cleared. It is emptied in both cases.
        if (eventcore.gameManager.manager_topUI.textBottom.text != "dialogueText")
        {
            eventcore.gameManager.manager_topUI.textBottom.enabled = false;
            eventcore.gameManager.displayCinematicBars = false;
        }
        else
        {
            eventcore.SetNewPrimaryText(string.Empty);
        }

        gameManager.manager_topUI.textBottom.text = string.Empty;
        // Clears aim before any pickup gesture is played.
        if (eventcore.prompt.controllableActor.playerBehaviour.aim)
        {
            eventcore.prompt.controllableActor.playerBehaviour.aim = false;
        }

        // Inventory first, then storage only in gameMode 1. Success marks itemSwitchID when it is
        // not negative. Destroy is deferred to the end of the frame, so DeactivateEvent below
        // still runs.
        if (eventcore.itemPickup != null && eventcore.prompt.controllableActor != null)
        {
            if (eventcore.prompt.controllableActor.AttemptAddItemToInventory(eventcore.itemPickup, eventcore.itemQuantity, eventcore.attachedSkill, eventcore.boostedStatLevels))
            {
                eventcore.prompt.controllableActor.playerBehaviour.PerformGesture(0);
                if (eventcore.itemSwitchID > -1)
                {
                    eventcore.gameManager.gameItemPickupCondition[eventcore.itemSwitchID] = 1;
                }

                eventcore.prompt.controllableActor.RequestInventoryRefresh();
                if (objectActivateRequiresItemPickup)
                {
                    PerformObjectActivation();
                }

                Object.Destroy(base.gameObject);
            }
            else if (eventcore.gameManager.gameMode == 1)
            {
                if (AttemptAddItemToStorage(eventcore.itemPickup, eventcore.itemQuantity, eventcore.attachedSkill))
                {
                    eventcore.prompt.controllableActor.playerBehaviour.PerformGesture(0);
                    if (eventcore.itemSwitchID > -1)
                    {
                        eventcore.gameManager.gameItemPickupCondition[eventcore.itemSwitchID] = 1;
                    }

                    if (objectActivateRequiresItemPickup)
                    {
                        PerformObjectActivation();
                    }

                    Object.Destroy(base.gameObject);
                }
                else
                {
                    PerformItemPickupFailure();
                }
            }
            else
            {
                PerformItemPickupFailure();
            }
        }

        // Unlike the multi-line event, currency is granted here before the finish lists are
        // applied. gameMode 0 credits currencyMainPrimary and any other mode credits
        // currencyEXPrimary.
        if (eventcore.pickupCurrency > 0)
        {
            if (eventcore.gameManager.gameMode == 0)
            {
                eventcore.gameManager.currencyMainPrimary += eventcore.pickupCurrency;
            }
            else
            {
                eventcore.gameManager.currencyEXPrimary += eventcore.pickupCurrency;
            }

            eventcore.prompt.controllableActor.playerBehaviour.PerformGesture(0);
            eventcore.prompt.controllableActor.RequestInventoryRefresh();
            Object.Destroy(base.gameObject);
        }

        if (!objectActivateRequiresItemPickup)
        {
            PerformObjectActivation();
        }

        eventcore.DeactivateEvent();
    }

    /// <summary>
    /// Shows the message after the text box was just hidden, and restarts the 2-second ResetMessage
    /// timer.
    /// </summary>
    private void PerformItemPickupFailure()
    {
        eventcore.SetNewPrimaryText("Can't carry any more items...");
        eventcore.gameManager.manager_topUI.textBottom.enabled = true;
        eventcore.gameManager.displayCinematicBars = false;
        eventcore.CancelInvoke("ResetMessage");
        eventcore.Invoke("ResetMessage", 2f);
    }

    /// <summary>
    /// Uses the same slot scan as the multi-line event: merge into an earlier matching stack of a
    /// stackable Consumable or Ammunition item, otherwise the first empty slot takes the rest.
    /// Returns true once anything has been placed.
    /// </summary>
    private bool AttemptAddItemToStorage(DatabaseAbstractionInventoryItem targetItem, int quantity, int attachedSkill)
    {
        bool result = false;
        int itemDatabaseID = AbstractionCore.Instance.GetItemDatabaseID(targetItem);
        bool canStack = false;
        int remaining = quantity;
        if (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Consumable && targetItem.itemMaxStackSize > 1)
        {
            canStack = true;
        }

        if (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Ammunition && targetItem.itemMaxStackSize > 1)
        {
            canStack = true;
        }

        int slot = 0;
        while (true)
        {
            if (slot < eventcore.gameManager.itemBoxEXItemID.Length)
            {
                if (eventcore.gameManager.itemBoxEXItemID[slot] == 0)
                {
                    eventcore.gameManager.itemBoxEXItemID[slot] = itemDatabaseID;
                    eventcore.gameManager.itemBoxEXItemLevel1[slot] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemLevel2[slot] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemLevel3[slot] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemLevel4[slot] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemLevel5[slot] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemLevel6[slot] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemAttachedSkill[slot] = attachedSkill;
                    eventcore.gameManager.itemBoxEXItemQuantity[slot] = remaining;
                    result = true;
                    break;
                }

                if (canStack && eventcore.gameManager.itemBoxEXItemID[slot] == itemDatabaseID && eventcore.gameManager.itemBoxEXItemQuantity[slot] < targetItem.itemMaxStackSize)
                {
                    int spaceInSlot = targetItem.itemMaxStackSize - eventcore.gameManager.itemBoxEXItemQuantity[slot];
                    int overflow = 0;
                    if (eventcore.gameManager.itemBoxEXItemQuantity[slot] + remaining > targetItem.itemMaxStackSize)
                    {
                        overflow = eventcore.gameManager.itemBoxEXItemQuantity[slot] + remaining - targetItem.itemMaxStackSize;
                    }

                    remaining -= overflow;
                    eventcore.gameManager.itemBoxEXItemQuantity[slot] += remaining;
                    remaining -= spaceInSlot;
                    remaining += overflow;
                    result = true;
                    if (remaining < 1)
                    {
                        break;
                    }
                }

                slot++;
                continue;
            }

            break;
        }

        return result;
    }

    /// <summary>
    /// Activation precedes deactivation, so an object in both lists ends inactive. Only one switch
    /// is set here, and only when its name is not empty.
    /// </summary>
    private void PerformObjectActivation()
    {
        if (activateOnFinish != null && activateOnFinish.Length > 0)
        {
            for (int i = 0; i < activateOnFinish.Length; i++)
            {
                if (activateOnFinish[i] != null)
                {
                    activateOnFinish[i].SetActive(value: true);
                }
            }
        }

        if (deactivateOnFinish != null && deactivateOnFinish.Length > 0)
        {
            for (int j = 0; j < deactivateOnFinish.Length; j++)
            {
                if (deactivateOnFinish[j] != null)
                {
                    deactivateOnFinish[j].SetActive(value: false);
                }
            }
        }

        if (setStringNameOnSuccess != string.Empty)
        {
            gameManager.SetSwitchStatusByName(setStringNameOnSuccess, inStatus: true);
        }
    }
}
