using UnityEngine;

/// <summary>
/// Shows one message for displayTime, then handles item or currency pickups and object activation,
/// and closes the event.
/// </summary>
public class EventSingleLineOnContact : MonoBehaviour
{
    private AbstractionEventCore eventcore;

    private AbstractionGameManager gameManager;

    public bool objectActivateRequiresItemPickup;

    public GameObject[] deactivateOnFinish;

    public GameObject[] activateOnFinish;

    public string setStringNameOnSuccess;

    public string dialogueText = string.Empty;

    private AudioClip[] audioclips;
    public float displayTime = 5f;
    public EventInteractivePrompt eventPrompt;
    public AudioClip newMusic;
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

        if (eventPrompt != null && eventPrompt.promptActivated && eventPrompt.timeDelayInteraction == 0f)
        {
            // The 3 second delay written to the prompt stops the same interaction from
            // retriggering the event at once.
            eventPrompt.timeDelayInteraction = 3f;
            eventPrompt.promptActivated = false;
            eventcore.ActivateEvent();
        }

        if (!eventcore.eventIsActivated)
        {
            return;
        }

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

        if (eventcore.timeToNextStep > 0f)
        {
            eventcore.timeToNextStep -= Time.deltaTime;
            // Clamps small leftovers to exactly 0, because the equality check below depends on it.
            if (eventcore.timeToNextStep < 0.01f)
            {
                eventcore.timeToNextStep = 0f;
            }
        }

        if (!(eventcore.timeToNextStep == 0f))
        {
            return;
        }

        // The shown text is compared with the literal "dialogueText", not with the dialogueText
        // field; only on a match is it cleared through the event core.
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
        if (eventcore.prompt.controllableActor.playerBehaviour.aim)
        {
            eventcore.prompt.controllableActor.playerBehaviour.aim = false;
        }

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

        if (eventcore.pickupCurrency > 0)
        {
            // Mode 0 credits the main currency; every other mode credits the EX currency.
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

        // Here activation comes after currency, unlike the multi-line event; it still runs in the
        // same frame as any Destroy.
        if (!objectActivateRequiresItemPickup)
        {
            PerformObjectActivation();
        }

        eventcore.DeactivateEvent();
    }

    private void PerformItemPickupFailure()
    {
        // The failure text is cleared 2 seconds later; cancelling first restarts that timer on
        // repeat failures.
        eventcore.SetNewPrimaryText("Can't carry any more items...");
        eventcore.gameManager.manager_topUI.textBottom.enabled = true;
        eventcore.gameManager.displayCinematicBars = false;
        eventcore.CancelInvoke("ResetMessage");
        eventcore.Invoke("ResetMessage", 2f);
    }

    private bool AttemptAddItemToStorage(DatabaseAbstractionInventoryItem targetItem, int quantity, int attachedSkill)
    {
        bool result = false;
        AbstractionCore instance = AbstractionCore.Instance;
        int itemDatabaseID = instance.GetItemDatabaseID(targetItem);
        bool flag = false;
        int num = quantity;
        if (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Consumable && targetItem.itemMaxStackSize > 1)
        {
            flag = true;
        }

        if (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Ammunition && targetItem.itemMaxStackSize > 1)
        {
            flag = true;
        }

        int num2 = 0;
        while (true)
        {
            if (num2 < eventcore.gameManager.itemBoxEXItemID.Length)
            {
                if (eventcore.gameManager.itemBoxEXItemID[num2] == 0)
                {
                    eventcore.gameManager.itemBoxEXItemID[num2] = itemDatabaseID;
                    eventcore.gameManager.itemBoxEXItemLevel1[num2] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemLevel2[num2] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemLevel3[num2] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemLevel4[num2] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemLevel5[num2] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemLevel6[num2] = eventcore.boostedStatLevels;
                    eventcore.gameManager.itemBoxEXItemAttachedSkill[num2] = attachedSkill;
                    eventcore.gameManager.itemBoxEXItemQuantity[num2] = num;
                    result = true;
                    break;
                }

                // Partial stacks are topped up and the overflow is carried on, as in the
                // multi-line event's copy of this method.
                if (flag && eventcore.gameManager.itemBoxEXItemID[num2] == itemDatabaseID && eventcore.gameManager.itemBoxEXItemQuantity[num2] < targetItem.itemMaxStackSize)
                {
                    int num3 = targetItem.itemMaxStackSize - eventcore.gameManager.itemBoxEXItemQuantity[num2];
                    int num4 = 0;
                    if (eventcore.gameManager.itemBoxEXItemQuantity[num2] + num > targetItem.itemMaxStackSize)
                    {
                        num4 = eventcore.gameManager.itemBoxEXItemQuantity[num2] + num - targetItem.itemMaxStackSize;
                    }

                    num -= num4;
                    eventcore.gameManager.itemBoxEXItemQuantity[num2] += num;
                    num -= num3;
                    num += num4;
                    result = true;
                    if (num < 1)
                    {
                        break;
                    }
                }

                num2++;
                continue;
            }

            break;
        }

        return result;
    }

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
