/*
 * Starts Ronnie's reaction as soon as item 3 is equipped, with no trigger or prompt. Update polls
 * the equipped state every frame while the event is idle and "ronnie checks grandpa box 1" is
 * unset. Step 0 sets that switch so the polling stops after one run. Timed lines then play with
 * input locked, and stage 1 releases the UI and input.
 */
using UnityEngine;

public class Event009RonnieAfterOpenBox : MonoBehaviour {
	
	//Reference Components
	private AbstractionEventCore eventcore;
	public AudioClip[] audioclips;
	
	//referenced objects
	public GameObject objectKevin;
	public GameObject objectKevinNewPlace;
	
	//Setup
	void Start () {
		eventcore = gameObject.GetComponent<AbstractionEventCore>();
	}
	
	//Update is called once per frame
	void Update () {
		// The poll is guarded by the switch, not the item, so keeping item 3 equipped after the
		// scene does not restart it.
		if (!eventcore.eventIsActivated && !eventcore.gameManager.GetSwitchStatusByName("ronnie checks grandpa box 1"))
		{
			if (eventcore.gameManager.CheckItemIsEquipped(3))
			{
				eventcore.ActivateEvent();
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
					eventcore.gameManager.SetSwitchStatusByName("ronnie checks grandpa box 1", true);
					eventcore.gameManager.lockPlayerInput = true;
					// A zero timer lets step 1 run in this same frame, so the first line appears
					// immediately on activation.
					eventcore.timeToNextStep = .0f;
					eventcore.eventStep++;
					eventcore.gameManager.displayCinematicBars = true;
				}
				if (eventcore.eventStep == 1 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Hey, it's another letter from Grandpa. How cool is that?");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 2 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("What's it say? Is there anything else in the box?");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				// A 3 s blank gap separates the lines about the box from the lines about Kevin's
				// message.
				if (eventcore.eventStep == 3 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText(string.Empty);
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				// Lines show at about 0, 3, 9 and 12 s, with blanks at 6 and 16 s. Stage 1 ends
				// the scene near 17 s.
				if (eventcore.eventStep == 4 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Oh, Kevin just messaged me. He says he's ready to go.");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 5 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Let's head back to the car and get our gear!");
					eventcore.timeToNextStep = 4.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 6 && eventcore.timeToNextStep == 0f)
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
					// Teardown mirrors step 0: the text, bars and input lock are all undone before
					// deactivation.
					eventcore.SetNewPrimaryText(string.Empty);
					eventcore.gameManager.manager_topUI.textBottom.enabled = false;
					eventcore.gameManager.displayCinematicBars = false;
					eventcore.gameManager.lockPlayerInput = false;
					eventcore.DeactivateEvent();
				}
			}
		}
	}
	
	void OnTriggerStay(Collider other)
	{
	}
}
