/*
 * Plays a timed monologue when the player walks into this object's trigger, driving the shared
 * AbstractionEventCore as a two-stage state machine. OnTriggerEnter activates the core. Update
 * then advances eventStep each time timeToNextStep has counted down to zero, showing one line of
 * text per step with input locked and cinematic bars on. The last step switches to stage 1, which
 * waits out the final timer, clears the text and bars, unlocks input and deactivates the core. The
 * "intro talk to ronnie" switch set at step 0 keeps the scene from replaying.
 */
using UnityEngine;

public class Event002RonnieStartAtStation : MonoBehaviour {
	
	//Reference Components
	private AbstractionEventCore eventcore;
	//Audio
	private AudioClip[] audioclips;
	
	//Setup
	void Start () {
		// Start caches the core on the same GameObject. Update and OnTriggerEnter use it without a
		// null check, so that component has to be present.
		eventcore = gameObject.GetComponent<AbstractionEventCore>();
	}
	
	//Update is called once per frame
	void Update () {
		
		if (eventcore.eventIsActivated)
		{
			//SCRIPTING STAGES: Stage running Per Event
			if (eventcore.eventStage == 0)
			{
				//Timers
				if (eventcore.timeToNextStep > 0f)
				{
					// Counts down by frame time. Any remainder under .01 snaps to exactly zero,
					// which is what lets the step checks below compare with == 0f. Example: 0.012
					// left and a 0.016 s frame gives -0.004, which snaps to 0, so the next step
					// fires later in this same Update.
					eventcore.timeToNextStep -= Time.deltaTime;
					if (eventcore.timeToNextStep < .01f)
					{
						eventcore.timeToNextStep = 0f;
					}
				}
				
				//Event Steps
				if (eventcore.eventStep == 0)
				{
					//Starting Dialog
					eventcore.gameManager.SetSwitchStatusByName("intro talk to ronnie", true);
					// Step 0 runs as soon as the event activates, with no timer wait. It locks
					// input and arms a 3 s pause, so the first line appears about 3 s after the
					// trigger. The switch set just before marks the scene as seen, which
					// OnTriggerEnter checks.
					eventcore.gameManager.lockPlayerInput = true;
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep++;
					eventcore.gameManager.displayCinematicBars = true;
				}
				// Each later step needs both its step number and an expired timer. All blocks are
				// tested every frame, but setting a nonzero timer stops the next block in the same
				// pass, so steps fire one per expiry. Lines appear at about 3, 5, 7, 11, 14, 20
				// and 22 s, with blank pauses at 9 and 18 s.
				if (eventcore.eventStep == 1 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Finally I can stretch my legs. Ah, smell that fresh");
					eventcore.gameManager.manager_topUI.textBottom.enabled = true;
					eventcore.gameManager.displayCinematicBars = true;
					eventcore.timeToNextStep = 2.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 2 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("mountain air. How long has it been since the");
					eventcore.gameManager.manager_topUI.textBottom.enabled = true;
					eventcore.gameManager.displayCinematicBars = true;
					eventcore.timeToNextStep = 2.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 3 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("last time we came here?");
					eventcore.gameManager.manager_topUI.textBottom.enabled = true;
					eventcore.gameManager.displayCinematicBars = true;
					eventcore.timeToNextStep = 2.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 4 && eventcore.timeToNextStep == 0f)
				{
					// An empty line serves as a 2 s pause with the text area still enabled.
					eventcore.SetNewPrimaryText(string.Empty);
					eventcore.gameManager.manager_topUI.textBottom.enabled = true;
					eventcore.gameManager.displayCinematicBars = true;
					eventcore.timeToNextStep = 2.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 5 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("It's been years since the last time we were here with grandpa.");
					eventcore.gameManager.manager_topUI.textBottom.enabled = true;
					eventcore.gameManager.displayCinematicBars = true;
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 6 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("It would've been cool if we got to go on that last fishing trip with him.");
					eventcore.gameManager.manager_topUI.textBottom.enabled = true;
					eventcore.gameManager.displayCinematicBars = true;
					eventcore.timeToNextStep = 4.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 7 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText(string.Empty);
					eventcore.gameManager.manager_topUI.textBottom.enabled = true;
					eventcore.gameManager.displayCinematicBars = true;
					eventcore.timeToNextStep = 2.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 8 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Why not look for Kevin? He's probably at the ranger station");
					eventcore.gameManager.manager_topUI.textBottom.enabled = true;
					eventcore.gameManager.displayCinematicBars = true;
					eventcore.timeToNextStep = 2.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 9 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("getting us registered. I'll chill here for now.");
					eventcore.gameManager.manager_topUI.textBottom.enabled = true;
					eventcore.gameManager.displayCinematicBars = true;
					eventcore.timeToNextStep = 2.0f;
					// Resets the step and moves to stage 1. Stage 1 is tested by a separate if
					// below, so its countdown starts in this same frame and the last line stays up
					// for its 2 s.
					eventcore.eventStep = 0;
					eventcore.eventStage = 1;
					eventcore.SetNewAnimation(0,"standing");
				}
			}
			if (eventcore.eventStage == 1)
			{
				if (eventcore.timeToNextStep > 0f)
				{
					eventcore.timeToNextStep -= Time.deltaTime;
					if (eventcore.timeToNextStep < .01f)
					{
						eventcore.timeToNextStep = 0f;
					}
				}
				if (eventcore.timeToNextStep == 0f)
				{
					// Teardown undoes every UI and input change made in stage 0 before the core is
					// deactivated.
					eventcore.SetNewPrimaryText(string.Empty);
					eventcore.gameManager.manager_topUI.textBottom.enabled = false;
					eventcore.gameManager.displayCinematicBars = false;
					eventcore.gameManager.lockPlayerInput = false;
					eventcore.DeactivateEvent();
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The bare gameManager test uses Unity's object-to-bool conversion, so the trigger is
		// ignored without a live manager. Activation needs the event to be idle and the intro
		// switch unset.
		if (other.tag == "Player" && eventcore.gameManager)
		{
			if (!eventcore.eventIsActivated && !eventcore.gameManager.GetSwitchStatusByName("intro talk to ronnie"))
			{
				eventcore.ActivateEvent();
			}
		}
	}
}
