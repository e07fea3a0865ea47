/*
 * Trigger zone on a controllable actor that finds EventPrompt-tagged colliders and offers them
 * through the top UI. On entry it stores the prompt as the actor's currentPromptInFocus and either
 * activates it at once or shows its title with the interact and backbar images. Leaving that
 * prompt clears them. StartReset turns the collider off for 0.25 seconds so prompts it overlaps
 * are detected again, and while the collider is off Update drops any prompt in focus.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class AbstractionPlayerCheckZone : MonoBehaviour {

    AbstractionGameManager gameManager;
    public AbstractionControllableActor controllableActor;
    /// <summary>
    /// Local offset captured at Start; Update restores it every frame so the zone cannot drift from
    /// the actor.
    /// </summary>
    Vector3 startingPosition;
    public Collider collider;
	// Use this for initialization
	void Start () {
        gameManager = AbstractionGameManager.Instance;
        startingPosition = transform.localPosition;
        if (controllableActor == null)
        {
            controllableActor = this.GetComponentInParent<AbstractionControllableActor>();
        }
        if (collider == null)
        {
            collider = this.GetComponent<Collider>();
        }
    }
	
	// Update is called once per frame
	void Update () {
        transform.localPosition = startingPosition;

        if (!collider.enabled)
        {
            if (controllableActor.currentPromptInFocus != null)
                ClosePrompt();
        }
    }

    public void StartReset() {
        if (collider == null)
        {
            collider = this.GetComponent<Collider>();
        }

        if (collider != null)
            collider.enabled = false;
        // Cancelling first makes repeated calls restart the 0.25 second window instead of queuing
        // several FinishReset calls.
        CancelInvoke("FinishReset");
        Invoke("FinishReset", 0.25f);
    }

    void FinishReset() {
        if (controllableActor.uiTop != null)
        {
            // While an event is running the collider stays off and the reset is retried every 0.25
            // seconds; this check only applies when the actor has a uiTop.
            if (controllableActor.hasEventActivated) {
                Invoke("StartReset", 0.25f);
                return;
            }        
        }

        collider.enabled = true;
    }

    void OnTriggerEnter(Collider other) {
        if (controllableActor == null)
        {
            return;
        }

        if (controllableActor.playerBehaviour == null)
        {
            return;
        }

        // Input lock or grappling sends the zone into reset rather than ignoring the contact, so
        // the prompt is checked again when the collider returns.
        if (controllableActor.playerBehaviour.inputLock || controllableActor.playerBehaviour.isGrappling)
        {
            StartReset();
            return;
        }

        if (controllableActor.hasEventActivated == true) {
            return;
        }

        if (other.transform.gameObject.tag == "EventPrompt")
        {
            EventInteractivePrompt prompt = other.transform.gameObject.GetComponent<EventInteractivePrompt>();
            if (prompt != null)
            {
                // A prompt with a nonzero timeDelayInteraction is not focused here; the zone
                // resets and looks at it again when its collider returns.
                if (prompt.timeDelayInteraction == 0)
                {
                    if (gameManager != null && gameManager.manager_topUI != null)
                    {
                        controllableActor.currentPromptInFocus = prompt;

                        if (prompt.activateOnContact)
                        {
                            controllableActor.ActivateEventPrompt();
                        }
                        else
                        {
                            gameManager.manager_topUI.textInteraction.text = controllableActor.currentPromptInFocus.interactionTitle;
                            gameManager.manager_topUI.imageButtonInteract.enabled = true;
                            gameManager.manager_topUI.imageButtonBackbar.enabled = true;
                        }
                    }
                }
                else
                {
                    StartReset();
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Only the prompt in focus clears the UI on exit, so leaving another overlapping prompt
        // does not hide the active one.
        if (other.transform.gameObject.tag == "EventPrompt" && other.GetComponent<EventInteractivePrompt>() == controllableActor.currentPromptInFocus)
        {
            ClosePrompt();
        }
    }

    void ClosePrompt() {
        controllableActor.currentPromptInFocus = null;
        gameManager.manager_topUI.textInteraction.text = string.Empty;
        gameManager.manager_topUI.imageButtonInteract.enabled = false;
        gameManager.manager_topUI.imageButtonBackbar.enabled = false;
    }
}
