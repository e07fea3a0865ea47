/*
 * Runs a door interaction through the sibling event core: a prompt press activates it, stage 0
 * decides whether the door may open, and stage 1 waits, hides the bottom text and toggles the
 * door. No key is needed when requiredKeyItem is unset; otherwise the prompt's actor must carry
 * the key or the switch named by openedSwitchName must already be on, and a success turns that
 * switch on so later visits pass without the key. A refusal plays the locked sound and shows
 * dialogueText with cinematic bars for displayTime seconds, leaving allowDoorOpen false so stage 1
 * only cleans up. allowDoorOpen is the state the two stages share.
 */
using UnityEngine;

public class EventDoor : MonoBehaviour
{

    public string dialogueText = string.Empty;
    public float displayTime = 5f;
    private AbstractionEventCore eventcore;

    private AudioClip[] audioclips;
	public EventInteractivePrompt eventPrompt;
    
    [Space(15)]
    public AbstractionOpenableDoor openableDoor;
    public DatabaseAbstractionInventoryItem requiredKeyItem;
    public string openedSwitchName;
    public bool removeKeyFromInventory;
    /// <summary>
    /// Decided in stage 0 and read in stage 1; it is reset on each activation so an earlier success
    /// cannot carry over.
    /// </summary>
    bool allowDoorOpen;
    public AudioSource doorLockedSound, doorOpenSound, doorCloseSound;
    


    // Use this for initialization
    void Start()
    {

        eventcore = gameObject.GetComponent<AbstractionEventCore>();



    }

    // Update is called once per frame
    void Update()
    {
        // A press counts only at cooldown 0; resetting the cooldown to 6 s and clearing the flag
        // stops repeat activations from one press.
        if (eventPrompt != null && eventPrompt.promptActivated == true && eventPrompt.timeDelayInteraction == 0f)
        {
            eventPrompt.timeDelayInteraction = 6f;
            eventPrompt.promptActivated = false;
            eventcore.ActivateEvent();
        }


        if (eventcore.eventIsActivated)
        {

            // stage 0
            // just started event
            // check if player has required key, otherwise display the locked text
            if (eventcore.eventStage == 0)
            {
                allowDoorOpen = false;
                // no key was specified in inspector, automatically allow
                if (requiredKeyItem == null)
                {
                    // Half a second passes before stage 1 toggles the door.
                    eventcore.timeToNextStep = 0.5f;
                    eventcore.eventStage = 1;
                    allowDoorOpen = true;
                }
                // key specified in inspector
                else
                {
                    // The key check needs the actor recorded by the prompt; with no actor, neither
                    // branch runs and the stage stays at 0.
                    if (eventPrompt.controllableActor != null)
                    {
                        // allow pass if key exists or stored switch is set to 'true'
                        if (eventPrompt.controllableActor.GetItemExistsInInventory(requiredKeyItem) || (openedSwitchName != string.Empty && (eventcore.gameManager.GetSwitchStatusByName(openedSwitchName))))
                        {
                            eventcore.timeToNextStep = 0.5f;
                            eventcore.eventStage = 1;
                            allowDoorOpen = true;
                            // The key is removed on either success path, including when only the
                            // switch let the actor through.
                            if (removeKeyFromInventory)
                            {
                                eventPrompt.controllableActor.RemoveItemFromInventory(requiredKeyItem);
                            }
                            // optional; set a specific switch to true; for locating later
                            if (openedSwitchName != string.Empty)
                            {
                                // Turning the switch on makes the second condition above true on
                                // later visits, so a removed key is not needed again.
                                eventcore.gameManager.SetSwitchStatusByName(openedSwitchName, true);
                            }
                        }

                        // show the door locked message
                        else
                        {
                            // play sound
                            if (doorLockedSound != null)
                            {
                                doorLockedSound.Play();
                            }

                            eventcore.SetNewPrimaryText(dialogueText);
                            eventcore.gameManager.manager_topUI.textBottom.enabled = true;
                            // The message stays up for displayTime seconds (5 by default) before
                            // stage 1 clears it.
                            eventcore.timeToNextStep = displayTime;
                            eventcore.eventStage = 1;
                            eventcore.gameManager.displayCinematicBars = true;
                        }
                    }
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
                    // Snaps to 0 below 0.01 so the equality test below fires; otherwise the timer
                    // could sit just above 0 and never match exactly.
                    eventcore.timeToNextStep -= Time.deltaTime;
                    if (eventcore.timeToNextStep < 0.01f)
                    {
                        eventcore.timeToNextStep = 0f;
                    }
                }

                if (eventcore.timeToNextStep == 0f)
                {
                    if (eventcore.gameManager.manager_topUI.textBottom.text != "dialogueText")
                    {
                        // disable the text
                        eventcore.gameManager.manager_topUI.textBottom.enabled = false;
                        eventcore.gameManager.displayCinematicBars = false;
                    }
                    else
                    {
                        eventcore.SetNewPrimaryText(string.Empty);
                    }
                    // The text is emptied on both branches, so no text outlives the event.
                    eventcore.gameManager.manager_topUI.textBottom.text = string.Empty;


                    // A door with lockDoorInput set is left untouched, though the event still
                    // ends.
                    if (openableDoor != null && openableDoor.lockDoorInput == false)
                    {
                        // to toggle the door, a 'true' bool is needed
                        if (allowDoorOpen)
                        {
                            openableDoor.OpenCloseDoor();
                        }
                        // The state is read after the toggle: an open door offers "Close".
                        if (allowDoorOpen && openableDoor.doorState == 1)
                        {
                            // Example: a closed door toggled open reports doorState 1, so the
                            // prompt now offers Close and the open sound plays; doorState 0 after
                            // the toggle gives Open and the close sound.
                            eventPrompt.interactionTitle = "Close";

                            if (doorOpenSound != null)
                            {
                                doorOpenSound.Play();
                            }
                        }
                        else if (allowDoorOpen && openableDoor.doorState == 0)
                        {
                            eventPrompt.interactionTitle = "Open";

                            if (doorCloseSound != null)
                            {
                                doorCloseSound.Play();
                            }
                        }
                    }


                    // This also ends the event after a refusal, once the message time has run out.
                    eventcore.DeactivateEvent();

                }
            }


        }


    }




}
