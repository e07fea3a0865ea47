/*
 * Plays a timed, non-interactive dialogue as soon as the object starts, keeping all of its state
 * in the AbstractionEventCore on the same GameObject. Start activates the event, and Update then
 * advances it one step at a time. eventStage picks the phase, eventStep picks the line within that
 * phase, and timeToNextStep is the countdown that gates each step. Stage 0 locks player input,
 * shows cinematic bars and posts the subtitle lines. Stage 1 waits out a final delay, restores the
 * UI and input, and deactivates the event.
 */
using UnityEngine;

public class Event001RoadTripIntro : MonoBehaviour
{

    /// <summary>
    /// Set in Start, which Unity calls before the first Update, so every Update can use it.
    /// </summary>
    private AbstractionEventCore eventcore;

    AudioClip[] audioclips;
    
    // Use this for initialization
    void Start()
    {
        // Requires an AbstractionEventCore on this GameObject; the event state lives there rather
        // than in this script.
        eventcore = gameObject.GetComponent<AbstractionEventCore>();
        eventcore.ActivateEvent();
    }

    // Update is called once per frame
    void Update()
    {

        // Nothing advances until the core reports the event as active, so stage, step and timer
        // keep their values while it is off.
        if (eventcore.eventIsActivated == true)
        {
            #region eventStage == 0
            if (eventcore.eventStage == 0)
            {
                // Counts the delay down by frame time and snaps anything below 0.01 to exactly
                // 0.0f, including overshoot below zero, because each step tests timeToNextStep ==
                // 0.0f. At about 60 fps, 0.02 minus 0.0167 leaves 0.0033, which becomes 0.
                if (eventcore.timeToNextStep > 0.0f)
                {
                    eventcore.timeToNextStep -= Time.deltaTime;

                    if (eventcore.timeToNextStep < 0.01f)
                    {
                        eventcore.timeToNextStep = 0.0f;
                    }
                }

                // Step 0 does not wait on the timer, so it runs on the first active frame; its 0.1
                // second delay is the pause before the first line.
                if (eventcore.eventStep == 0)
                {
                    eventcore.gameManager.lockPlayerInput = true;

                    eventcore.timeToNextStep = 0.1f;

                    eventcore.eventStep++;

                    eventcore.gameManager.displayCinematicBars = true;
                }
                #region Home/Title/Intro
               

                // Every dialogue step follows this pattern: show a line, set how long it stays on
                // screen, and advance eventStep. The new delay is above zero, so the next step's
                // check fails in the same frame, and at most one step runs per frame even though
                // all the checks sit in sequence.
                if (eventcore.eventStep == 1 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("Can you imagine what it's like to lose someone you love like that?");
                    // The bottom text element is switched on here and is switched off again only
                    // in stage 1.
                    eventcore.gameManager.manager_topUI.textBottom.enabled = true;

                    eventcore.gameManager.displayCinematicBars = true;

                    eventcore.timeToNextStep = 3.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 2 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("This must be really tough for Sam. I mean, finding that");

                    eventcore.timeToNextStep = 3.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 3 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("two year old letter from Grandpa Henry after the funeral.");

                    eventcore.timeToNextStep = 3.0f;

                    eventcore.eventStep += 1;
                }
                if (eventcore.eventStep == 4 && eventcore.timeToNextStep == 0.0f)
                {
                    // Empty text with a delay acts as a silent pause between exchanges.
                    eventcore.SetNewPrimaryText("");

                    eventcore.timeToNextStep = 2.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 5 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("I wish he was here right now. I miss that old fella.");

                    eventcore.timeToNextStep = 3.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 6 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("Yeah. Henry was always like a grandfather to us, too.");

                    eventcore.timeToNextStep = 3.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 7 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("He always treated you and me like we were his own sons.");

                    eventcore.timeToNextStep = 3.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 8 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("");

                    eventcore.timeToNextStep = 2.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 9 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("At least it's cool being together again like this, isn't it?");
                    
                    eventcore.timeToNextStep = 3.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 10 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("Hanging out on a road trip. It's been forever since we could hang out.");

                    eventcore.timeToNextStep = 3.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 11 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("The last time we were together was... last year at the funeral.");

                    eventcore.timeToNextStep = 3.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 12 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("Hey Ronnie, come on, man. Don't talk like that.");

                    eventcore.timeToNextStep = 2.0f;
                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 13 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("Look, you woke up Sam.");
                    eventcore.timeToNextStep = 2.0f;

                    eventcore.eventStep++;

                    // Lifts the blackout overlay partway through the dialogue, while the line
                    // about waking up is on screen.
                    eventcore.gameManager.manager_topUI.showBlackout = false;
                }

                if (eventcore.eventStep == 14 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("");
                    eventcore.timeToNextStep = 2.0f;
                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 15 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("Oh hey, are you awake? I fixed up that");
                    eventcore.timeToNextStep = 2.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 16 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("problem you were having with your TechPad Mini.");

                    eventcore.timeToNextStep = 2.5f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 17 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("I left it right in front of you. Go ahead and grab it.");

                    eventcore.timeToNextStep = 3.5f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 18 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("");

                    eventcore.timeToNextStep = 2.0f;

                    eventcore.eventStep += 1;
                }

                // This is the last step of stage 0. It resets eventStep to 0 and moves to stage 1
                // with a 2 second delay. Stage 1 is tested after this block, so its countdown
                // starts in this same frame.
                if (eventcore.eventStep == 19 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("");
                    eventcore.gameManager.manager_topUI.textBottom.enabled = true;

                    eventcore.gameManager.displayCinematicBars = true;

                    eventcore.timeToNextStep = 2.0f;

                    eventcore.eventStep = 0;
                    
                    eventcore.eventStage = 1;
                }
                #endregion

            }
            #endregion

            #region eventStage == 1
            // Stage 1 has no steps; it only waits for the timer and then undoes what stage 0 set
            // up.
            if (eventcore.eventStage == 1)
            {
                if (eventcore.timeToNextStep > 0.0f)
                {
                    eventcore.timeToNextStep -= Time.deltaTime;

                    if (eventcore.timeToNextStep < 0.01f)
                    {
                        eventcore.timeToNextStep = 0.0f;
                    }
                }

                // Undoes the input lock from step 0 and turns off the bars and bottom text that
                // stage 0 turned on; without this the player would stay locked after the cutscene.
                if (eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText(string.Empty);
                    eventcore.gameManager.manager_topUI.textBottom.enabled = false;
                    
                    eventcore.gameManager.displayCinematicBars = false;
                    eventcore.gameManager.lockPlayerInput = false;
                    eventcore.DeactivateEvent();
                }
            }
            #endregion
        }
    }

    void OnTriggerEnter(Collider other)
    {
        
    }
}
