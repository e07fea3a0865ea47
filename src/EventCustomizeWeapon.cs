/*
 * Opens the weapon customizer through the item menu when the player uses an interaction prompt or,
 * with no prompt assigned, walks into the trigger. Both entry points only call ActivateEvent on
 * the sibling event core, and Update then drives the event through the core's eventStage and
 * timeToNextStep fields. Stage 0 wires the customizer into the menu, opens it and locks the
 * actor's input. Stage 1 waits half a second, tidies the bottom text and deactivates the event.
 */
using UnityEngine;

public class EventCustomizeWeapon : MonoBehaviour
{

    public string dialogueText = string.Empty;
    public float displayTime = 5f;
    private AbstractionEventCore eventcore;

    private AudioClip[] audioclips;
	public EventInteractivePrompt eventPrompt;
    
    [Space(15)]
    public AbstractionWeaponCustomizer weaponCustomizer;
    public AbstractionMainUIBottom itemMenu;



    // Use this for initialization
    void Start()
    {

        // Fetched from the same GameObject; Update uses it without a null check, so the component
        // has to be there.
        eventcore = gameObject.GetComponent<AbstractionEventCore>();

        if (weaponCustomizer == null)
        {
            // Searched for only when nothing was assigned in the inspector; if the scene has none,
            // the menu below receives null.
            weaponCustomizer = FindObjectOfType<AbstractionWeaponCustomizer>();
        }


    }

    // Update is called once per frame
    void Update()
    {
        // A prompt press is taken only once its cooldown is exactly 0; the 6 s delay and the
        // cleared flag stop the same press from restarting the event every frame.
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
                if (itemMenu != null)
                {
                    itemMenu.weaponCustomizer = weaponCustomizer;
                    if (itemMenu.menuOpen)
                    {
                        // close item menu first before opening this
                        itemMenu.OpenCloseItemMenu();
                    }

                    itemMenu.weaponCustomizerOpen = true;
                    itemMenu.OpenCloseItemMenu();
                    // Set again after the toggle so the flag still reads true afterwards, whatever
                    // OpenCloseItemMenu did with it.
                    itemMenu.weaponCustomizerOpen = true;

                }
                // With a prompt, the actor who used it is locked; without one (trigger entry) the
                // game manager's player actor is used instead.
                AbstractionControllableActor actor = eventPrompt != null ? eventPrompt.controllableActor : eventcore.gameManager.playerActor;
                if (actor != null)
                {
                    // Cancelling the pending ReleaseInputLock invoke keeps an earlier scheduled
                    // release from unlocking input while the customizer is open; this script never
                    // sets inputLock back to false.
                    actor.playerBehaviour.CancelInvoke("ReleaseInputLock");
                    actor.playerBehaviour.inputLock = true;
                }
                eventcore.timeToNextStep = 0.5f;
                eventcore.eventStage = 1;
            }


            // stage 1
            // event finishing. do nothing
            if (eventcore.eventStage == 1)
            {
                // do nothing while countdown to next stage
                // override
                if (eventcore.timeToNextStep > 0f)
                {
                    // Counts down per frame, and values under 0.01 snap to 0 so the exact
                    // comparison below can fire; for example, 0.5 s ends after about 30 frames at
                    // 60 fps.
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

                    eventcore.DeactivateEvent();
                }
            }


        }



    }


    // on trigger enter
    private void OnTriggerEnter(Collider other)
    {


        // Trigger entry is used only when no prompt is assigned, and only for objects tagged
        // Player while the event is idle.
        if (eventPrompt == null)
        {
            if (other.tag == "Player")
            {
                if (eventcore && eventcore.gameManager)
                {
                    if (!eventcore.eventIsActivated)
                    {
                        eventcore.ActivateEvent();
                    }
                }
            }
        }

    }

}
