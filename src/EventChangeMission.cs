using UnityEngine;

// This script provides functionality for a single event piece.
public class EventChangeMission : MonoBehaviour
{
    private AbstractionEventCore eventcore;

    private AudioClip[] audioclips;

    // Interaction prompt attached to this object.
    public EventInteractivePrompt eventPrompt;
    [Space(15)]
    public AbstractionEXModeMissionSelection missionSelection;

    // External variables
    public string dialogueText = string.Empty;
    public float displayTime = 5;

    // Sets core variables.
    void Start()
    {
        eventcore = this.gameObject.GetComponent<AbstractionEventCore>();
        // Falls back to the first AbstractionEXModeMissionSelection in the scene; if none exists
        // the menu step is skipped.
        if (missionSelection == null)
        {
            missionSelection = FindObjectOfType<AbstractionEXModeMissionSelection>();
        }
    }


    // Runs the event stages each frame.
    void Update()
    {
        // If interaction prompt exists and it is activated, run this function but only once.
        if (eventPrompt != null && eventPrompt.promptActivated == true && eventPrompt.timeDelayInteraction == 0)
        {
            // Activation needs this delay at exactly 0, so 6 blocks another trigger until it is 0
            // again.
            eventPrompt.timeDelayInteraction = 6;
            // Clearing the flag keeps one press from being handled twice.
            eventPrompt.promptActivated = false;
            eventcore.ActivateEvent();
        }

        // If event is activated run this code.
        if (eventcore.eventIsActivated == true)
        {
            //Access the Mission Selection menu and OPEN IT.
            if (eventcore.eventStage == 0)
            {
                if (missionSelection != null)
                {
                    missionSelection.OpenMenu(eventPrompt != null ? eventPrompt.controllableActor : eventcore.gameManager.playerActor);
                }

                // Wait briefly, then move to next stage.
                eventcore.timeToNextStep = 0.5f;
                // Stage 1 is checked in this same frame, so the 0.5 second countdown starts at
                // once.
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
