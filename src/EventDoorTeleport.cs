/*
 * Sends the player to another scene through a door that may need a key. The event starts on a
 * prompt press or, with no prompt, when a Player-tagged collider enters the trigger. Stage 0
 * decides access the same way as the keyed door, then starts a screen fade and a 2 s wait, or a
 * 0.5 s wait on refusal, and locks the actor's input in both cases. On success, stage 1 saves the
 * actor's data, hands the room name and spawn point to the game manager and loads the scene named
 * loadNextScene; on refusal it restores input and clears the text. The actor is read from the
 * core's prompt, which the trigger path fills in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EventDoorTeleport : MonoBehaviour
{

    public string dialogueText = string.Empty;
    public float displayTime = 5f;
    private AbstractionEventCore eventcore;

    private AudioClip[] audioclips;

    /// <summary>
    /// Cached in Start from the singleton and fetched again in stage 1 if still null.
    /// </summary>
    AbstractionGameManager gameManager;
	public EventInteractivePrompt eventPrompt;
    
    [Space(15)]
    public DatabaseAbstractionInventoryItem requiredKeyItem;
    public string openedSwitchName;
    /// <summary>
    /// If not empty, this switch is set to true on a successful pass, separately from
    /// openedSwitchName.
    /// </summary>
    public string setStringNameOnSuccess;
    public bool removeKeyFromInventory;
    /// <summary>
    /// Copied to the game manager's spawnPointID on success, along with nextRoomName.
    /// </summary>
    public int nextSpawnPointID;
    bool allowDoorOpen;
    public AudioSource doorLockedSound, doorOpenSound;

    public string nextRoomName = string.Empty;

    // Use this for initialization
    void Start()
    {

        eventcore = gameObject.GetComponent<AbstractionEventCore>();
        gameManager = AbstractionGameManager.Instance;

    }

    // Update is called once per frame
    void Update()
    {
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
            if (eventcore.eventStage == 0)
            {
                allowDoorOpen = false;
                // no key was specified in inspector, automatically allow
                if (requiredKeyItem == null)
                {
                    allowDoorOpen = true;
                }
                // key specified in inspector
                else
                {

                    // The actor comes from the core's prompt rather than eventPrompt, so the
                    // trigger path can supply it.
                    if (eventcore.prompt.controllableActor != null)
                    {
                        // allow pass if key exists or stored switch is set to 'true'
                        if (eventcore.prompt.controllableActor.GetItemExistsInInventory(requiredKeyItem) || (openedSwitchName != string.Empty && (eventcore.gameManager.GetSwitchStatusByName(openedSwitchName))))
                        {
                            eventcore.timeToNextStep = 0.1f;
                            eventcore.eventStage = 1;
                            allowDoorOpen = true;
                            if (removeKeyFromInventory)
                            {
                                eventcore.prompt.controllableActor.RemoveItemFromInventory(requiredKeyItem);
                            }
                            // optional; set a specific switch to true; for locating later
                            if (openedSwitchName != string.Empty)
                            {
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
                            eventcore.timeToNextStep = displayTime;
                            eventcore.eventStage = 1;
                            eventcore.gameManager.displayCinematicBars = true;
                        }
                    }
                }



                if (allowDoorOpen == true)
                {
                    // Fade out 

                    AbstractionFadeTransitionManager fadeScreen = FindObjectOfType<AbstractionFadeTransitionManager>();

                    if (fadeScreen != null)
                    {
                        fadeScreen.TriggerFadeOut();
                    }

                    // This overwrites the 0.1 s set by the key branch, so every successful pass
                    // waits 2 s before the scene load.
                    eventcore.timeToNextStep = 2f;

                    // prevent damage
                    eventcore.prompt.controllableActor.invincible = true;
                    // Invincibility is switched on and the pending EndInvincibility invoke is
                    // cancelled, so the actor cannot take damage during the wait; the scene then
                    // changes without clearing it.
                    eventcore.prompt.controllableActor.CancelInvoke("EndInvincibility");


                }
                else
                {
                    // This overwrites the displayTime set by the locked branch, so a refusal
                    // message is up for 0.5 s before stage 1 clears it.
                    eventcore.timeToNextStep = .5f;
                    
                }
                

                eventcore.eventStage = 1;
                // Input is locked on both outcomes; only the refusal branch of stage 1 unlocks it,
                // since a success leaves the scene.
                eventcore.prompt.controllableActor.playerBehaviour.inputLock = true;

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

                    // success; open door
                    if (allowDoorOpen)
                    {
                        // just in case
                        // Load Next Level
                        if (gameManager == null)
                        {
                            gameManager = AbstractionGameManager.Instance;

                        }
                        // Character data is written into game data before the scene change, so it
                        // is stored before this scene unloads.
                        gameManager.playerController.controllableActor.ApplyCharacterDataToGameData();
                        gameManager.nextRoomToLoad = nextRoomName;
                        gameManager.spawnPointID = nextSpawnPointID;

                        if (setStringNameOnSuccess != string.Empty)
                        {
                            gameManager.SetSwitchStatusByName(setStringNameOnSuccess, true);
                        }

                        // The scene loaded is always loadNextScene; the room name and spawn point
                        // are left on the game manager.
                        SceneManager.LoadScene("loadNextScene");
                    }
                    // failed
                    else
                    {
                        eventcore.prompt.controllableActor.playerBehaviour.inputLock = false;
                        eventcore.SetNewPrimaryText(string.Empty);
                        eventcore.gameManager.displayCinematicBars = false;
                    }

                    eventcore.DeactivateEvent();

                }
            }


        }


    }




    // on trigger enter
    private void OnTriggerEnter(Collider other)
    {

        // With preventRepeatTrigger set on the core, entering the trigger does nothing.
        if (eventcore != null && eventcore.preventRepeatTrigger)
        {
            return;
        }

        if (eventPrompt == null)
        {
            if (other.tag == "Player")
            {
                if (eventcore && eventcore.gameManager)
                {
                    if (!eventcore.eventIsActivated)
                    {
                        // Stores the entering collider's actor on the core's prompt, which both
                        // stages use; a Player-tagged object without AbstractionControllableActor
                        // leaves it null.
                        eventcore.prompt.controllableActor = other.GetComponent<AbstractionControllableActor>();
                        eventcore.ActivateEvent();
                    }
                }
            }
        }



    }

}
