/*
 * Plays a stage's end sequence when the player uses its prompt, then loads the
 * frontierFightersScoreCount scene. Stage 0 starts the actor's special attack, locks input, makes
 * the actor invincible, saves its data and starts one particle effect. It also schedules
 * PlayEffects at 0.6 s and FadeOut at 3.5 s with Invoke, and stage 1 waits 6 s before loading the
 * score scene. PlayEffects switches on two flags that Update reads every frame, apart from the
 * event stages, to spin and lower the globe and lower the three lamps. The invoked methods are
 * called by name, so renaming them breaks the schedule.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EventEndFrontierFighters : MonoBehaviour
{

    private AbstractionEventCore eventcore;
    AbstractionFadeTransitionManager fadeManager;
	public EventInteractivePrompt eventPrompt;
	public Rigidbody[] effectObjects;
    public AudioSource finishSound;
    public Rotatefan rotateManager;
    public ParticleSystem specialEffect1;
    public GameObject globeObject;
    /// <summary>
    /// Set by PlayEffects; while true, Update moves the objects each frame until their height check
    /// fails.
    /// </summary>
    bool animateGlobeObject, animateLamps;
    public Vector3 globeRotation;
    public GameObject lamp1, lamp2, lamp3;

    // Use this for initialization
    void Start()
    {

        eventcore = gameObject.GetComponent<AbstractionEventCore>();
		
		
        if (fadeManager == null)
        {
            fadeManager = FindObjectOfType<AbstractionFadeTransitionManager>();
        }

        // Overrides any inspector value: the globe spins 400 degrees per second about y and 900
        // about z, with x kept from the inspector.
        globeRotation.y = 400f;
        globeRotation.z = 900f;

    }

    // Update is called once per frame
    void Update()
    {


        if (animateGlobeObject)
        {
            // Stops once local y reaches 0.17; falling at 4 units per second, a globe starting at
            // y 2.17 gets there in about 0.5 s, drifting 0.75 units per second on z meanwhile.
            if (globeObject.transform.localPosition.y > .17f)
            {
                globeObject.transform.Rotate(globeRotation * Time.deltaTime);

                Vector3 newPosition = globeObject.transform.localPosition;
                newPosition.y -= 4f * Time.deltaTime;
                newPosition.z += .75f * Time.deltaTime;
                globeObject.transform.localPosition = newPosition;
            }
        }
        if (animateLamps)
        {
            // Only lamp1's height is checked; all three lamps drop 2 units per second together, so
            // they all stop on the frame lamp1 reaches 0.17.
            if (lamp1.transform.localPosition.y > .17f)
            {
                Vector3 newPosition = lamp1.transform.localPosition;
                newPosition.y -= 2f * Time.deltaTime;
                lamp1.transform.localPosition = newPosition;

                newPosition = lamp2.transform.localPosition;
                newPosition.y -= 2f * Time.deltaTime;
                lamp2.transform.localPosition = newPosition;

                newPosition = lamp3.transform.localPosition;
                newPosition.y -= 2f * Time.deltaTime;
                lamp3.transform.localPosition = newPosition;
            }
        }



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
                // Without an actor the setup is skipped, but the effects and the scene load below
                // still run.
                if (eventPrompt.controllableActor != null)
                {
                    // Setup player
                    eventPrompt.controllableActor.playerBehaviour.PerformSpecialAttack();

                    // prevent repeat
                    eventPrompt.controllableActor.playerBehaviour.inputLock = true;

                    // HOLD UP
                    eventPrompt.controllableActor.playerBehaviour.CancelInvoke("ReleaseInputLock");

                    eventPrompt.controllableActor.invincible = true;


                    // SAVE PLAYER STATE
                    eventPrompt.controllableActor.ApplyCharacterDataToGameData();
                }




                // fade

                Invoke("FadeOut", 3.5f);
                // Timed from activation: effects begin at 0.6 s, the fade at 3.5 s, and stage 1
                // loads the scene at 6 s.
                Invoke("PlayEffects", .6f);
                specialEffect1.Play();


                // wait a bit before fading to the next scene
                eventcore.timeToNextStep = 6f;

                eventcore.eventStage = 1;


            }


            // stage 1
            // event finishing. load next scene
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
                    // DeactivateEvent still runs this frame, because a single-mode LoadScene
                    // completes in the next frame.
                    SceneManager.LoadScene("frontierFightersScoreCount");

                    eventcore.DeactivateEvent();

                }
            }


        }


    }


    void FadeOut()
    {
        fadeManager.TriggerFadeOut();
    }

    void PlayEffects()
    {
        // Audio
        finishSound.Play();

        rotateManager.enabled = false;

        // Objects to dance
        animateGlobeObject = true;
        animateLamps = true;
    }


}
