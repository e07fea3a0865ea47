/*
 * Turns an interaction prompt on this object into a registration scene. Each frame, Update first
 * decides whether the prompt may start the event: it is held off until "intro talk to kevin" is
 * set, and for good once "register camping" is set. An accepted prompt activates the core. Stage 0
 * then sets the switch and plays four timed lines with input locked, and stage 1 clears the UI and
 * unlocks input.
 */
using UnityEngine;

public class Event004RegisterAtStation : MonoBehaviour {
	
	//Reference Components
	private AbstractionEventCore eventcore;
	private EventInteractivePrompt eventPrompt;
	private AudioClip[] audioclips;
	
	//Setup
	void Start () {
		eventcore = gameObject.GetComponent<AbstractionEventCore>();
		eventPrompt = gameObject.GetComponent<EventInteractivePrompt>();
	}
	
	//Update is called once per frame
	void Update () {
		// Forcing the delay to 1 here, before the check below, means the == 0f test cannot pass in
		// any frame where this condition holds. So before Kevin's intro and after registration the
		// prompt does nothing.
		if (eventcore.gameManager.GetSwitchStatusByName("register camping") || !eventcore.gameManager.GetSwitchStatusByName("intro talk to kevin"))
		{
			eventPrompt.timeDelayInteraction = 1f;
		}
		// Accepting the prompt clears its flag and sets a 6 s delay. While that delay is nonzero
		// this check fails, so the event is not started again right away.
		if (eventPrompt.promptActivated && eventPrompt.timeDelayInteraction == 0f)
		{
			eventPrompt.timeDelayInteraction = 6f;
			eventPrompt.promptActivated = false;
			eventcore.ActivateEvent();
		}
		
		if (eventcore.eventIsActivated)
		{
			//SCRIPTING STAGES: Stage running Per Event
			if (eventcore.eventStage == 0)
			{
				//Timers
				if (eventcore.timeToNextStep > 0f)
				{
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
					//we need to lock player input here
					eventcore.gameManager.SetSwitchStatusByName("register camping", true);
					// Setting "register camping" at step 0, before any dialog, turns on the block
					// above and satisfies the triggers in Event006 and Event007.
					eventcore.gameManager.lockPlayerInput = true;
					eventcore.timeToNextStep = 1f;
					eventcore.eventStep++;
					eventcore.gameManager.displayCinematicBars = true;
				}
				// Lines appear at about 1, 4, 7 and 10 s after activation. The text clears at 12 s
				// and stage 1 ends the scene near 13 s.
				if (eventcore.eventStep == 1 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("This looks like the registration form.");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 2 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Hiking to Burden Lake... Party of 3.");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 3 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Camping and Fishing... Okay, looks like it's all filled out.");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 4 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Better let Kevin and Ronnie know.");
					eventcore.timeToNextStep = 2f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 5 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText(string.Empty);
					eventcore.timeToNextStep = 1f;
					eventcore.eventStep = 0;
					eventcore.eventStage = 1;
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
				// Undoes the input lock and cinematic bars set at step 0.
				if (eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText(string.Empty);
					eventcore.gameManager.manager_topUI.textBottom.enabled = false;
					eventcore.gameManager.displayCinematicBars = false;
					eventcore.gameManager.lockPlayerInput = false;
					eventcore.DeactivateEvent();
				}
			}
		}
	}
}
