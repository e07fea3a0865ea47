/*
 * Plays a timed, multi-line cutscene through the AbstractionEventCore on the same object. It
 * starts from an EventInteractivePrompt, or from the player entering the trigger when no prompt is
 * set. Update runs a state machine on eventcore.eventStage. Stage 0 prepares the player, music and
 * UI in one frame. Stage 1 counts eventcore.timeToNextStep down, and each time it reaches zero it
 * shows the next dialogueTexts entry with the camera, animations and effects at the same index, or
 * shows a single fallback line. After the last line it grants any item or currency, applies the
 * finish lists and switches, restores camera and input, and calls DeactivateEvent.
 */
using UnityEngine;

public class EventMultiLineDialogue : MonoBehaviour
{
    private AbstractionEventCore eventcore;

    private AbstractionGameManager gameManager;

    /// <summary>
    /// When true, the finish lists and switches are applied only after an item pickup succeeds.
    /// With no itemPickup on the event core, they are then never applied.
    /// </summary>
    public bool objectActivateRequiresItemPickup;

    public GameObject[] deactivateOnFinish;

    public GameObject[] activateOnFinish;

    public string setStringNameOnSuccess;

    public string disableStringNameOnSuccess;

    public int specialEventTriggers;

    /// <summary>
    /// dialogueTexts sets how many steps there are. cameraAngles, playerAnimation, actorAnimation,
    /// specialEffects, animationEffects and objectsToActivate are read at the same index as the
    /// line being shown, and each may be shorter or hold null or 0 to skip that step.
    /// </summary>
    [Space(10f)]
    public string[] dialogueTexts;

    public Camera[] cameraAngles;
    public int[] playerAnimation;
    public int[] actorAnimation;
    public AudioClip[] audioclips;
    public ParticleSystem[] specialEffects;
    public Animator[] animationEffects;
    public GameObject[] objectsToActivate;
    public string singleDialogueText;
    public string wrongCharacterText;
    /// <summary>
    /// -1 means any character may run the full dialogue. Any other value must equal
    /// gameManager.currentCharacterID, or only wrongCharacterText is shown.
    /// </summary>
    public int requiredCharacter = -1;
    /// <summary>
    /// Seconds each line stays on screen before the next expiry.
    /// </summary>
    public float displayTime = 5f;
    public EventInteractivePrompt eventPrompt;
    public AudioClip newMusic;
    public bool stopMusicOnStart;
    /// <summary>
    /// -1 means no line has been shown in this run yet. The multi-line path increments before
    /// reading, so its first line is index 0. The single-line path treats -1 as "show the line" and
    /// 0 as "already shown".
    /// </summary>
    private int eventStep;
    /// <summary>
    /// After the first complete multi-line run, this switches useSingleLine on, so later
    /// activations show singleDialogueText instead.
    /// </summary>
    public bool onlyUseMultiLinesOnce;
    public bool useSingleLine;
    /// <summary>
    /// Set whenever a step overrides the camera, so the finish code knows to call CloseCamera.
    /// </summary>
    private bool cameraWasControlled;
    private CameraBehaviour cameraBehaviour;
    public Animator actorAnimator;
    /// <summary>
    /// Optional marker whose position and yaw the player is moved to at the start of a multi-line
    /// run.
    /// </summary>
    public GameObject warpPlayerToPosition;
    /// <summary>
    /// showMainWeapon is checked first, so if both flags are set, only the main weapon is shown.
    /// </summary>
    public bool showSubWeapon;
    public bool showMainWeapon;

    private void Start()
    {
        eventcore = base.gameObject.GetComponent<AbstractionEventCore>();
        gameManager = AbstractionGameManager.Instance;
        // Every animation effect starts disabled. PerformAnimationProcessing enables and rebinds
        // one only when its step is reached.
        if (animationEffects.Length <= 0)
        {
            return;
        }

        int i = 0;
        while (true)
        {
            if (i < animationEffects.Length)
            {
                if (animationEffects[i] != null)
                {
                    animationEffects[i].enabled = false;
                }

                i++;
                continue;
            }

            return;
        }
    }

    /// <summary>
    /// Clears the player's aim and fighting flags. It is called at each step expiry before the next
    /// line is chosen.
    /// </summary>
    private void ReleaseAimingDirection()
    {
        eventcore.prompt.controllableActor.playerBehaviour.aim = false;
        eventcore.prompt.controllableActor.isFighting = false;
    }

    /// <summary>
    /// Applies camera angle 0 and marks the camera as controlled. It does nothing when there are no
    /// angles or the first one is null.
    /// </summary>
    private void ActivateCinemaCamera()
    {
        if (cameraAngles.Length <= 0 || cameraAngles[0] == null)
        {
            return;
        }

        eventcore.prompt.controllableActor.playerBehaviour.aim = false;
        SetOverrideCamera(0);
        cameraWasControlled = true;
    }

    private void Update()
    {
        // While the game is paused, the timers and steps freeze because nothing below runs.
        if (gameManager.paused)
        {
            return;
        }

        // A prompt press is accepted only when its interaction delay is exactly 0.
        if (eventPrompt != null && eventPrompt.promptActivated && eventPrompt.timeDelayInteraction == 0f)
        {
            // Writing 6 here makes this check fail for the same prompt until its delay is back at
            // 0.
            eventPrompt.timeDelayInteraction = 6f;
            eventPrompt.promptActivated = false;
            // Stage is forced to 0 before activation, so every press starts from the setup step.
            eventcore.eventStage = 0;
            eventcore.ActivateEvent();
            // Shows one equipped weapon and hides the other two, with main taking precedence over
            // sub.
            if (showMainWeapon)
            {
                if (eventcore.prompt.controllableActor != null)
                {
                    if (eventcore.prompt.controllableActor.equippedWeaponMain != null)
                    {
                        eventcore.prompt.controllableActor.equippedWeaponMain.SetWeaponVisibility(true);
                    }

                    if (eventcore.prompt.controllableActor.equippedWeaponSub != null)
                    {
                        eventcore.prompt.controllableActor.equippedWeaponSub.SetWeaponVisibility(false);
                    }

                    if (eventcore.prompt.controllableActor.equippedWeaponEmergency != null)
                    {
                        eventcore.prompt.controllableActor.equippedWeaponEmergency.SetWeaponVisibility(false);
                    }
                }
            }
            else if (showSubWeapon && eventcore.prompt.controllableActor != null)
            {
                if (eventcore.prompt.controllableActor.equippedWeaponMain != null)
                {
                    eventcore.prompt.controllableActor.equippedWeaponMain.SetWeaponVisibility(false);
                }

                if (eventcore.prompt.controllableActor.equippedWeaponSub != null)
                {
                    eventcore.prompt.controllableActor.equippedWeaponSub.SetWeaponVisibility(true);
                }

                if (eventcore.prompt.controllableActor.equippedWeaponEmergency != null)
                {
                    eventcore.prompt.controllableActor.equippedWeaponEmergency.SetWeaponVisibility(false);
                }
            }

            if (eventcore.eventIsActivated)
            {
                // Locks player input for the cutscene. It also cancels a pending ReleaseInputLock
                // invoke on playerBehaviour, which could otherwise unlock input mid-dialogue.
                eventcore.prompt.controllableActor.playerBehaviour.inputLock = true;
                eventcore.prompt.controllableActor.playerBehaviour.CancelInvoke("ReleaseInputLock");
            }
        }

        if (!eventcore.eventIsActivated)
        {
            return;
        }

        // Setup runs once per activation, then falls through into stage 1 in the same frame.
        if (eventcore.eventStage == 0)
        {
            eventStep = 0;
            cameraWasControlled = false;
            if (eventcore.prompt.controllableActor.playerBehaviour.aim)
            {
                eventcore.prompt.controllableActor.playerBehaviour.aim = false;
            }

            // Uses the same rule as the later branch: a wrong character or useSingleLine skips the
            // warp and music changes.
            bool useMultiLineSetup = true;
            if (requiredCharacter != -1 && gameManager.currentCharacterID != requiredCharacter)
            {
                useMultiLineSetup = false;
            }

            if (useSingleLine)
            {
                useMultiLineSetup = false;
            }

            if (useMultiLineSetup)
            {
                // Moves the player to the marker and turns the camera to its yaw. Aim is switched
                // on before SnapRotationToCamera and cleared again by ReleaseAimingDirection when
                // the first step expires.
                if (warpPlayerToPosition != null)
                {
                    eventcore.prompt.controllableActor.transform.position = warpPlayerToPosition.transform.position;
                    eventcore.prompt.controllableActor.playerBehaviour.cameraBehaviour.SetCameraRotation(warpPlayerToPosition.transform.eulerAngles.y);
                    eventcore.prompt.controllableActor.playerBehaviour.aim = true;
                    eventcore.prompt.controllableActor.playerBehaviour.SnapRotationToCamera();
                }

                if (stopMusicOnStart)
                {
                    gameManager.StopMusic();
                }

                if (newMusic != null)
                {
                    gameManager.PlayMusic(newMusic);
                }
            }

            eventcore.gameManager.manager_topUI.textBottom.enabled = true;
            // A 0.2-second lead-in before the first line. eventStep of -1 lets the increment below
            // land on index 0.
            eventcore.timeToNextStep = 0.2f;
            eventcore.eventStage = 1;
            eventcore.gameManager.displayCinematicBars = true;
            eventStep = -1;
        }

        if (eventcore.eventStage != 1)
        {
            return;
        }

        // Snaps small remainders to exactly 0 so the equality test below can fire. For example,
        // 0.015 left with a 0.016 delta gives -0.001, which is below 0.01 and becomes 0.
        if (eventcore.timeToNextStep > 0f)
        {
            eventcore.timeToNextStep -= Time.deltaTime;
            if (eventcore.timeToNextStep < 0.01f)
            {
                eventcore.timeToNextStep = 0f;
            }
        }

        if (eventcore.timeToNextStep != 0f)
        {
            return;
        }

        ReleaseAimingDirection();
        eventcore.prompt.controllableActor.isFighting = false;
        // Re-evaluated at each expiry with the same rules as stage 0.
        bool useMultiLines = true;
        if (requiredCharacter != -1 && gameManager.currentCharacterID != requiredCharacter)
        {
            useMultiLines = false;
        }

        if (useSingleLine)
        {
            useMultiLines = false;
        }

        if (useMultiLines)
        {
            // With three lines, the expiries move eventStep from -1→0, 0→1 and 1→2, each showing a
            // line and restarting the displayTime timer. The fourth expiry reaches 3, which is
            // past the length, so control drops to the finish code.
            eventStep++;
            if (eventStep < dialogueTexts.Length)
            {
                eventcore.SetNewPrimaryText(dialogueTexts[eventStep]);
                eventcore.timeToNextStep = displayTime;
                PerformAnimationProcessing();
                // A camera angle's Animator, if present, is enabled and rebound so its motion
                // replays from the start at this step.
                if (eventStep < cameraAngles.Length && cameraAngles[eventStep] != null)
                {
                    SetOverrideCamera(eventStep);
                    Animator cameraAnimator = cameraAngles[eventStep].GetComponent<Animator>();
                    if (cameraAnimator != null)
                    {
                        cameraAnimator.enabled = true;
                        cameraAnimator.Rebind();
                    }

                    cameraWasControlled = true;
                }

                return;
            }

            // eventStep and useSingleLine are changed here, but this run still goes on to finish
            // in the same frame.
            if (onlyUseMultiLinesOnce)
            {
                eventStep = -1;
                useSingleLine = true;
            }
        }
        else if (eventStep == -1)
        {
            // The first expiry shows either singleDialogueText or, for the wrong character,
            // wrongCharacterText, and waits displayTime. Setting eventStep to 0 sends the next
            // expiry straight to the finish code. useSingleLine takes priority over the character
            // check.
            if (useSingleLine)
            {
                eventcore.SetNewPrimaryText(singleDialogueText);
            }
            else if (requiredCharacter != -1 && gameManager.currentCharacterID != requiredCharacter)
            {
                Debug.Log(wrongCharacterText);
                eventcore.SetNewPrimaryText(wrongCharacterText);
            }

            eventcore.timeToNextStep = displayTime;
            eventStep = 0;
            return;
        }

        // For any bottom text other than the literal "dialogueText", the text box and cinematic
        // bars are hidden. With that exact text, it is only logged and cleared through
        // SetNewPrimaryText. The text is emptied in both cases.
        if (eventcore.gameManager.manager_topUI.textBottom.text != "dialogueText")
        {
            eventcore.gameManager.manager_topUI.textBottom.enabled = false;
            eventcore.gameManager.displayCinematicBars = false;
        }
        else
        {
            Debug.Log("warning");
            eventcore.SetNewPrimaryText(string.Empty);
        }

        gameManager.manager_topUI.textBottom.text = string.Empty;
        // Tries the player's inventory first, and the storage box only in gameMode 1. On success,
        // gameItemPickupCondition[itemSwitchID] is set to 1 when the ID is not negative, and this
        // object is destroyed. Object.Destroy takes effect after the current frame, so the rest of
        // Update still runs.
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

        // Without the pickup requirement, the finish lists and switches are applied at the end of
        // every run, whether or not an item was taken.
        if (!objectActivateRequiresItemPickup)
        {
            PerformObjectActivation();
        }

        // gameMode 0 adds to currencyMainPrimary and any other mode adds to currencyEXPrimary. For
        // example, pickupCurrency 50 in mode 1 raises currencyEXPrimary by 50.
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

        // The camera is restored only if a step overrode it. Then input is unlocked, the bars are
        // cleared and the event is deactivated.
        eventStep = 0;
        if (cameraWasControlled)
        {
            CloseCamera();
        }

        eventcore.prompt.controllableActor.playerBehaviour.inputLock = false;
        eventcore.gameManager.displayCinematicBars = false;
        eventcore.DeactivateEvent();
    }

    /// <summary>
    /// This is called after the finish code has hidden the text box, so it turns the box back on
    /// with its message. Cancelling any pending ResetMessage first gives repeated failures a full 2
    /// seconds each.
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
    /// Places the item in the gameManager itemBoxEX arrays, scanning slots from 0. Only Consumable
    /// or Ammunition items with itemMaxStackSize above 1 may merge into an earlier same-ID slot
    /// that is below the max. Returns true once any units have been placed, and false only if no
    /// slot took anything.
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
                // An empty slot (ID 0) ends the search. It takes the whole remaining count, the
                // attached skill, and boostedStatLevels in all six level arrays.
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
                    // Fills a partial stack up to the max, carrying the rest. Example: max 10,
                    // slot holds 7, adding 5: overflow=2, slot becomes 10, remaining goes 5-2=3,
                    // 3-3=0, 0+2=2, and the search goes on with 2.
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
                    // A leftover amount keeps the scan going, so a later partial stack or empty
                    // slot can take it.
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
    /// Contact activation is used only when no prompt is assigned and the event is not already
    /// running. The colliding Player's actor becomes the one the event acts on.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (eventcore != null && eventcore.preventRepeatTrigger)
        {
            return;
        }

        if (eventPrompt == null && other.tag == "Player" && eventcore != null && eventcore.gameManager != null && !eventcore.eventIsActivated)
        {
            eventcore.prompt.controllableActor = other.GetComponent<AbstractionControllableActor>();
            eventcore.ActivateEvent();
        }
    }

    /// <summary>
    /// Any active camera override zone is closed first, so this event is the only one steering the
    /// camera. The angle's yaw goes to camAngleX and its pitch to camAngleZ, and the camera is
    /// locked onto cloneCameraTarget. The CameraBehaviour is kept for CloseCamera.
    /// </summary>
    private void SetOverrideCamera(int cameraID)
    {
        eventcore.prompt.controllableActor.playerBehaviour.aim = false;
        if (eventcore.prompt.controllableActor.currentCameraOverrideZone != null)
        {
            eventcore.prompt.controllableActor.currentCameraOverrideZone.CloseExternally();
            eventcore.prompt.controllableActor.currentCameraOverrideZone = null;
        }

        cameraBehaviour = eventcore.prompt.controllableActor.gameObject.GetComponent<CameraBehaviour>();
        if (cameraAngles[cameraID] != null)
        {
            cameraBehaviour.camAngleX = cameraAngles[cameraID].transform.eulerAngles.y;
            cameraBehaviour.camAngleZ = cameraAngles[cameraID].transform.eulerAngles.x;
            cameraBehaviour.cameraLocked = true;
            cameraBehaviour.cloneCameraTarget = cameraAngles[cameraID];
        }
    }

    /// <summary>
    /// Unlocks the camera and zeroes its pitch. camAngleX keeps the last override's yaw.
    /// </summary>
    private void CloseCamera()
    {
        if (cameraBehaviour != null)
        {
            cameraBehaviour.camAngleZ = 0f;
            cameraBehaviour.cameraLocked = false;
            cameraBehaviour.cloneCameraTarget = null;
        }
    }

    /// <summary>
    /// Applies this step's entry from each parallel array. Animator entries set CinematicID and
    /// fire the Cinematic trigger. A 0 ID, a null entry or an array shorter than eventStep skips
    /// that part.
    /// </summary>
    private void PerformAnimationProcessing()
    {
        if (eventStep < playerAnimation.Length && playerAnimation[eventStep] != 0 && eventcore.prompt.controllableActor != null && eventcore.prompt.controllableActor.playerBehaviour.playerAnimator != null)
        {
            eventcore.prompt.controllableActor.playerBehaviour.playerAnimator.SetInteger("CinematicID", playerAnimation[eventStep]);
            eventcore.prompt.controllableActor.playerBehaviour.playerAnimator.SetTrigger("Cinematic");
        }

        if (eventStep < actorAnimation.Length && actorAnimation[eventStep] != 0 && actorAnimator != null)
        {
            actorAnimator.SetInteger("CinematicID", actorAnimation[eventStep]);
            actorAnimator.SetTrigger("Cinematic");
        }

        if (eventStep < specialEffects.Length && specialEffects[eventStep] != null)
        {
            specialEffects[eventStep].Play();
        }

        if (eventStep < animationEffects.Length && animationEffects[eventStep] != null)
        {
            animationEffects[eventStep].enabled = true;
            animationEffects[eventStep].Rebind();
        }

        if (eventStep < objectsToActivate.Length && objectsToActivate[eventStep] != null)
        {
            objectsToActivate[eventStep].SetActive(value: true);
        }
    }

    /// <summary>
    /// Activation runs before deactivation, so an object in both lists ends up inactive. Each
    /// switch name is applied only when it is not empty.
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

        if (disableStringNameOnSuccess != string.Empty)
        {
            gameManager.SetSwitchStatusByName(disableStringNameOnSuccess, inStatus: false);
        }
    }
}
