/*
 * Opens the toolbox through the interaction prompt, but only while item 2 is equipped. Update
 * first moves this object to layer 2 once "open grandpas box 1" is set, then checks the prompt.
 * With item 2 equipped the prompt activates the core; otherwise it is only consumed. The activated
 * core locks input, shows one line chosen by whether item 2 is still equipped, and stage 1
 * releases bars, text and input.
 */
using UnityEngine;

public class Event008OpenGrandpaBox1 : MonoBehaviour {
	
	//Reference Components
	private AbstractionEventCore eventcore;
	public AudioClip[] audioclips;
	public ManagerToolbox toolbox;
	public EventInteractivePrompt eventPrompt;
	
	//Setup
	void Start () {
		eventcore = gameObject.GetComponent<AbstractionEventCore>();
	}
	
	//Update is called once per frame
	void Update () {
		// Layer 2 is Unity's built-in Ignore Raycast layer. The layer comparison avoids
		// reassigning it every frame once the box is open.
		if (eventcore.gameManager.GetSwitchStatusByName("open grandpas box 1") && gameObject.layer != 2)
		{	
			gameObject.layer = 2;	
		}
		
		if (eventPrompt != null)
		{
			// Without item 2 the prompt flag is cleared but no delay is set, so the player can try
			// again immediately.
			if (eventPrompt.promptActivated && eventPrompt.timeDelayInteraction == 0f)
			{
				if (eventcore.gameManager.CheckItemIsEquipped(2))
				{
					// The layer change happens at activation, before the switch is set in step 1.
					gameObject.layer = 2;	
					eventPrompt.timeDelayInteraction = 6f;
					eventPrompt.promptActivated = false;
					eventcore.ActivateEvent();
				}
				else
				{
					eventPrompt.promptActivated = false;
				}
			}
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
					eventcore.gameManager.lockPlayerInput = true;
					// No switch is set at step 0. The opened state is recorded in step 1, and only
					// if item 2 is equipped at that moment.
					eventcore.timeToNextStep = 1.0f;
					eventcore.eventStep++;
					eventcore.gameManager.displayCinematicBars = true;
				}
				if (eventcore.eventStep == 1 && eventcore.timeToNextStep == 0f)
				{
					// Item 2 is checked again after the 1 s wait. If it was unequipped in the
					// meantime, the locked branch runs and "open grandpas box 1" stays unset.
					if (eventcore.gameManager.CheckItemIsEquipped(2))
					{
						eventcore.gameManager.SetSwitchStatusByName("open grandpas box 1", true);
						eventcore.SetNewPrimaryText("This is one of grandpa's toolboxes. The rusted key fits the lock.");
						eventcore.timeToNextStep = 3.0f;
						eventcore.eventStep += 1;
					}
					else
					{
						eventcore.SetNewPrimaryText("This is one of grandpa's toolboxes. It's locked.");
						eventcore.timeToNextStep = 3.0f;
						eventcore.eventStep += 1;
					}
				}
				// The line is on screen from about 1 to 4 s. Steps 2 and 3 each add a blank
				// second, and stage 1 ends the scene near 6 s.
				if (eventcore.eventStep == 2 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText(string.Empty);
					eventcore.timeToNextStep = 1f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 3 && eventcore.timeToNextStep == 0f)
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
	
	void OnTriggerEnter(Collider other)
	{
	}
}
