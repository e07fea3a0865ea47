/*
 * Plays Kevin's thank-you when the player enters this trigger after registration. OnTriggerEnter
 * activates the core only once "register camping" is set and "kevin thanks registration" is not,
 * and step 0 sets the latter so the scene does not repeat. During the first 3 s the core turns
 * toward its target each frame. Three lines follow, then stage 1 restores the camera and releases
 * bars, text and input.
 */
using UnityEngine;

public class Event006KevinFinishRegistration : MonoBehaviour {
	
	//Reference Components
	private AbstractionEventCore eventcore;
	//Audio
	private AudioClip[] audioclips;
	
	//Setup
	void Start () {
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
					eventcore.gameManager.SetSwitchStatusByName("kevin thanks registration", true);
					eventcore.gameManager.lockPlayerInput = true;
					// A 3 s wait before the first line, during which step 1's facing call repeats
					// every frame.
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep++;
					eventcore.gameManager.displayCinematicBars = true;
				}
				if (eventcore.eventStep == 1)
				{
					eventcore.TurnToFaceTarget();	
				}
				// Lines show at about 3, 6 and 8 s. The text clears at 11 s and stage 1 ends the
				// scene near 12 s.
				if (eventcore.eventStep == 1 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Thanks for sorting that out. Sorry, I've still got this work call.");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 2 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("I saw Ronnie wander off. Go find him and get him");
					eventcore.timeToNextStep = 2.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 3 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("to help you sort out our gear.");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 4 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText(string.Empty);
					eventcore.timeToNextStep = 1f;
					eventcore.eventStep = 0;
					eventcore.eventStage = 1;
				}
			}
			if (eventcore.eventStage == 1)
			{
				// Repeats each frame of stage 1 until the core is deactivated.
				eventcore.ReturnCameraToNormal();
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
		if (other.tag == "Player" && eventcore.gameManager)
		{
			// Requiring "register camping" ties this scene to Event004RegisterAtStation having
			// started.
			if (!eventcore.eventIsActivated && !eventcore.gameManager.GetSwitchStatusByName("kevin thanks registration") && eventcore.gameManager.GetSwitchStatusByName("register camping"))
			{
				eventcore.ActivateEvent();
			}
		}
	}
}
