/*
 * Runs a short phone-call scene when a collider tagged "CheckZone" enters this trigger, using the
 * same stage, step and timer loop on AbstractionEventCore. During the first 1 s wait the core is
 * told to turn toward its target every frame. Four timed lines follow, then stage 1 restores the
 * camera, waits out the final timer and releases the UI and input. Setting "intro talk to kevin"
 * at step 0 prevents a replay, and Event004RegisterAtStation waits on that same switch.
 */
using UnityEngine;

public class Event003KevinStartAtStation : MonoBehaviour {
	
	//Reference Components
	private AbstractionEventCore eventcore;
	//Audio
	public AudioClip[] audioclips;
	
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
					// Snapping remainders under .01 to zero keeps the == 0f step tests reachable.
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
					eventcore.gameManager.SetSwitchStatusByName("intro talk to kevin", true);
					eventcore.gameManager.lockPlayerInput = true;
					eventcore.timeToNextStep = 1.0f;
					eventcore.eventStep++;
					eventcore.gameManager.displayCinematicBars = true;
				}
				// Runs every frame while step 1 is pending, which covers the initial 1 s wait. It
				// also runs in the frame the first line appears, before the step advances.
				if (eventcore.eventStep == 1)
				{
					eventcore.TurnToFaceTarget();	
				}
				if (eventcore.eventStep == 1 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("What did the client ask for? Wow. Seriously. Well I can't this");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 2 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("weekend. I'm away. Well it's gonna have to wait. Oh, hold on.");
					eventcore.timeToNextStep = 4.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 3 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Hey say. Sorry, I've gotta sort out this thing with work.");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 4 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Can you go into the ranger station and register us? Thanks.");
					eventcore.timeToNextStep = 4.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 5 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText(string.Empty);
					// Leaves 1 s for stage 1, which begins in this same frame.
					eventcore.timeToNextStep = 1f;
					eventcore.eventStep = 0;
					eventcore.eventStage = 1;
				}
			}
			if (eventcore.eventStage == 1)
			{
				// Repeated on every stage 1 frame until the event deactivates, not called just
				// once.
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
		// This trigger fires on a "CheckZone"-tagged collider rather than on the player.
		if (other.tag == "CheckZone" && eventcore.gameManager)
		{
			if (!eventcore.eventIsActivated && !eventcore.gameManager.GetSwitchStatusByName("intro talk to kevin"))
			{
				eventcore.ActivateEvent();
			}
		}
	}
}
