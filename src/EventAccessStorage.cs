using UnityEngine;

// This script provides functionality for a single event piece.
public class EventAccessStorage : MonoBehaviour
{
    private AbstractionEventCore eventcore;

    private AudioClip[] audioclips;

    // Interaction prompt attached to this object.
    public EventInteractivePrompt eventPrompt;
    [Space(15)]
    public AbstractionInventoryStorage inventoryStorage;
    public AbstractionMainUIBottom itemMenu;

    private AbstractionGameManager gameManager;

    // External variables
    public string dialogueText = string.Empty;
    public float displayTime = 5;

    // Sets core variables.
    void Start()
    {
        eventcore = this.gameObject.GetComponent<AbstractionEventCore>();
        gameManager = AbstractionGameManager.Instance;
        if (inventoryStorage == null)
        {
            inventoryStorage = FindObjectOfType<AbstractionInventoryStorage>();
        }
    }


    // Runs the event stages each frame.
    void Update()
    {
        // While paused, neither prompts nor stage timers advance.
        if (gameManager.paused == true)
            return;

        // If interaction prompt exists and it is activated, run this function but only once.
        if (eventPrompt != null && eventPrompt.promptActivated == true && eventPrompt.timeDelayInteraction == 0)
        {
            // Activation needs this delay at exactly 0, so 6 blocks another trigger until it is 0
            // again.
            eventPrompt.timeDelayInteraction = 6;
            eventPrompt.promptActivated = false;
            eventcore.ActivateEvent();
        }

        // If event is activated run this code.
        if (eventcore.eventIsActivated == true)
        {
            //Access the storage menu and OPEN IT.
            if (eventcore.eventStage == 0)
            {
                if (inventoryStorage != null)
                {
                    inventoryStorage.OpenMenu(eventPrompt != null ? eventPrompt.controllableActor : gameManager.playerActor);
                    inventoryStorage.RefreshStorageDisplayData();
                }

                // Activates storage use for main bottom anyways.
                if (itemMenu != null)
                {
                    // Closes an already open item menu so the following toggle opens it instead of
                    // closing it.
                    if (itemMenu.menuOpen == true)
                        itemMenu.OpenCloseItemMenu();
                    // storageIsOpen is set on both sides of the toggle so it is true once the call
                    // returns.
                    itemMenu.storageIsOpen = true;
                    itemMenu.OpenCloseItemMenu();
                    itemMenu.storageIsOpen = true;
                }

                // Wait briefly, then move to next stage.
                eventcore.timeToNextStep = 0.5f;
                // Stage 1 is checked in this same frame, so the countdown starts at once.
                eventcore.eventStage = 1;
            }

            // Temporary waiting stage for cutscenes.
            if (eventcore.eventStage == 1)
            {
                if (eventcore.timeToNextStep > 0)
                {
                    eventcore.timeToNextStep -= Time.deltaTime;
                    // Snapping small or negative remainders to 0 lets the exact zero check below
                    // pass.
                    if (eventcore.timeToNextStep < 0.01f)
                    {
                        eventcore.timeToNextStep = 0;
                    }
                }

                // Wait until the current cooldown finishes.
                if (eventcore.timeToNextStep == 0)
                {
                    // Once cooldown wraps up, deactivate text unless it holds the placeholder.
                    if (eventcore.gameManager.manager_topUI.textBottom.text != "dialogueText")
                    {
                        eventcore.gameManager.manager_topUI.textBottom.enabled = false;
                        eventcore.gameManager.displayCinematicBars = false;
                    }
                    else
                        eventcore.SetNewPrimaryText(string.Empty);

                    eventcore.DeactivateEvent();
                }
            }
        }
    }

    // If collided with something.
    void OnTriggerEnter(Collider other)
    {
        // Without a prompt, entering the trigger as the player starts the event, but not while it
        // is already running.
        if (eventPrompt == null && other.tag == "Player" && eventcore && eventcore.gameManager && eventcore.eventIsActivated == false)
            eventcore.ActivateEvent();
    }
}
