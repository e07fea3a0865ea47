/*
 * Triggers the player's special attack from an EventInteractivePrompt. On activation, stage 0
 * turns aim on and schedules PerformSpecialAttack 0.2 seconds later, then stage 1 ends the event
 * and disables its collider.
 */
using UnityEngine;

public class EventSpecialAttack : MonoBehaviour
{
    private AbstractionEventCore eventcore;

    public EventInteractivePrompt eventPrompt;

    private void Start()
    {
        eventcore = base.gameObject.GetComponent<AbstractionEventCore>();
    }

    private void Update()
    {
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

        if (eventcore.eventStage == 0)
        {
            // Aim is set and the attack scheduled only when the prompt holds an actor. The stage
            // still advances either way.
            if (eventPrompt.controllableActor != null)
            {
                eventcore.prompt.controllableActor.playerBehaviour.aim = true;
                Invoke("PerformSpecialAttack", 0.2f);
            }

            eventcore.timeToNextStep = 0.2f;
            eventcore.eventStage = 1;
        }
        else if (eventcore.eventStage == 1)
        {
            if (eventcore.timeToNextStep > 0f)
            {
                eventcore.timeToNextStep -= Time.deltaTime;
                // The timer starts at 0.2, below the 0.3 threshold, so the first stage 1 frame
                // snaps it to 0 and ends the event.
                if (eventcore.timeToNextStep < 0.3f)
                {
                    eventcore.timeToNextStep = 0f;
                }
            }

            if (eventcore.timeToNextStep == 0f)
            {
                eventcore.DeactivateEvent();
                // Disabling the collider stops any further collider contacts from reaching the
                // event.
                eventcore.eventCollider.enabled = false;
            }
        }
    }

    /// <summary>
    /// Runs through Invoke, 0.2 seconds after stage 0, on the prompt's controllable actor.
    /// </summary>
    public void PerformSpecialAttack()
    {
        eventPrompt.controllableActor.playerBehaviour.PerformSpecialAttack();
    }
}
