/*
 * Starts a ladder climb when the player uses the prompt. Stage 0 turns the camera to the ladder
 * base's y angle, sets aim and locks input. After 0.2 s, stage 1 clears aim and passes the base,
 * top and forward transforms to StartLadderClimb. The prompt cooldown here is 2 s, shorter than
 * the 6 s the other events use.
 */
using UnityEngine;

public class EventLadderClimb : MonoBehaviour
{
    private AbstractionEventCore eventcore;

    private AudioClip[] audioclips;
	public EventInteractivePrompt eventPrompt;
    
    public GameObject ladderBase;
    public GameObject ladderTop;
    public GameObject ladderForward;
    public string dialogueText = string.Empty;



    // Use this for initialization
    void Start()
    {

        eventcore = gameObject.GetComponent<AbstractionEventCore>();


    }

    // Update is called once per frame
    void Update()
    {
        if (eventPrompt != null && eventPrompt.promptActivated == true && eventPrompt.timeDelayInteraction == 0f)
        {
            eventPrompt.timeDelayInteraction = 2f;
            eventPrompt.promptActivated = false;
            eventcore.ActivateEvent();
        }


        if (eventcore.eventIsActivated)
        {

            // stage 0
            // just started event
            if (eventcore.eventStage == 0)
            {
                // The stage advances before the actor check, so without an actor the event still
                // ends after 0.2 s having done nothing.
                eventcore.timeToNextStep = .2f;
                eventcore.eventStage = 1;

                if (eventPrompt.controllableActor != null)
                {
                    // Turns the camera to the ladder base's y angle before the climb begins.
                    eventPrompt.controllableActor.playerBehaviour.cameraBehaviour.SetCameraRotation(ladderBase.transform.eulerAngles.y);
                    eventPrompt.controllableActor.playerBehaviour.aim = true;
                    eventPrompt.controllableActor.playerBehaviour.inputLock = true;
                    // Cancelling the pending release keeps input locked through the 0.2 s wait;
                    // this script never sets inputLock back to false.
                    eventPrompt.controllableActor.playerBehaviour.CancelInvoke("ReleaseInputLock");
                }

            }


            // stage 1
            // event finishing.
            if (eventcore.eventStage == 1)
            {
                // do nothing while countdown to next stage
                // override
                if (eventcore.timeToNextStep > 0f)
                {
                    eventcore.timeToNextStep -= Time.deltaTime;
                    if (eventcore.timeToNextStep < 0.01f)
                    {
                        eventcore.timeToNextStep = 0f;
                    }
                }

                if (eventcore.timeToNextStep == 0f)
                {
                    if (eventPrompt.controllableActor != null)
                    {
                        eventPrompt.controllableActor.playerBehaviour.aim = false;
                        // The first argument is always 1; the three transforms give the climb its
                        // base, top and forward references.
                        eventPrompt.controllableActor.playerBehaviour.StartLadderClimb(1, ladderBase.transform, ladderTop.transform, ladderForward.transform);
                    }
                    else
                    {

                    }
                    eventcore.DeactivateEvent();

                }
            }


        }


    }



}
