/*
 * Plays a short dialogue when the player clicks the object named Techpad, then loads the
 * gameplayRangerStation level. Update first casts a ray from the game manager's touch-screen
 * camera under the pointer and activates the shared AbstractionEventCore on a hit. It then uses
 * the same stage, step and timer scheme as the intro event. Stage 0 locks input and shows the
 * lines. Stage 1 waits a short delay, restores the UI and input, and requests the level load.
 */
using UnityEngine;

public class Event001bRoadTripIntro : MonoBehaviour
{
    private AbstractionEventCore eventcore;

    AudioClip[] audioclips;

    // Use this for initialization
    void Start()
    {
        // Start does not activate the event here; it stays idle until the Techpad is clicked.
        eventcore = gameObject.GetComponent<AbstractionEventCore>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reacts to the left mouse button going down; the ray reaches at most 100 units and must
        // hit an object named exactly Techpad.
        if(Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = eventcore.gameManager.touchScreenCamera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 100.0f))
            {
                if (hit.transform.gameObject.name == "Techpad")
                {
                    // Activating only while the event is inactive keeps repeat clicks during the
                    // dialogue from restarting it.
                    if (eventcore.gameManager != null && eventcore.eventIsActivated == false)
                    {
                        eventcore.ActivateEvent();
                    }
                }
            }
        }

        if (eventcore.eventIsActivated == true)
        {
            #region eventStage == 0
            if (eventcore.eventStage == 0)
            {
                // Values under 0.01 snap to 0.0f so the equality checks below can pass.
                if(eventcore.timeToNextStep > 0.0f)
                {
                    eventcore.timeToNextStep -= Time.deltaTime;
    
                    if (eventcore.timeToNextStep < 0.01f)
                    {
                        eventcore.timeToNextStep = 0.0f;
                    }
                }

                if (eventcore.eventStep == 0)
                {
                    eventcore.gameManager.lockPlayerInput = true;

                    // Sets a 2 second lead-in before the first line.
                    eventcore.timeToNextStep = 2.0f;

                    eventcore.eventStep += 1;
                    
                    eventcore.gameManager.displayCinematicBars = true;
                }
                #region Home/Title/Intro Screen

                if (eventcore.eventStep == 1 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("I recognize the landscape here. Yeah! We're almost there!");
                    
                    eventcore.timeToNextStep = 3.0f;

                    eventcore.eventStep += 1;
                    
                    eventcore.gameManager.displayCinematicBars = true;
                }

                if (eventcore.eventStep == 2 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("Cool your jets we're not quite there just yet.");

                    eventcore.timeToNextStep = 3.0f;

                    eventcore.eventStep += 1;
                }

                if (eventcore.eventStep == 3 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText("");

                    eventcore.timeToNextStep = 2.0f;

                    eventcore.eventStep += 1;
                }

                // Ends stage 0 after a 0.2 second delay; stage 1 begins counting down in this same
                // frame.
                if (eventcore.eventStep == 4 && eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText(string.Empty);

                    eventcore.timeToNextStep = 0.2f;

                    eventcore.eventStep = 0;
                    
                    eventcore.eventStage = 1;
                }
                #endregion            
            }
            #endregion

            #region eventStage == 1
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

                // Releases the input lock and hides the bars and bottom text before the scene
                // switch.
                if (eventcore.timeToNextStep == 0.0f)
                {
                    eventcore.SetNewPrimaryText(string.Empty);
                    eventcore.gameManager.manager_topUI.textBottom.enabled = false;

                    eventcore.gameManager.displayCinematicBars = false;
                    eventcore.gameManager.lockPlayerInput = false;
                    eventcore.gameManager.LoadNextLevel("gameplayRangerStation");
                }
            }
            #endregion
        }
    }
}
