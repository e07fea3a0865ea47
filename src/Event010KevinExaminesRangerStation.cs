/*
 * Plays a short scripted monologue when the player walks into this object's trigger after the
 * "ronnie finds box" switch is set. OnTriggerEnter only activates the shared AbstractionEventCore.
 * Update then drives it in two stages: stage 0 steps through timed dialogue lines using eventStep
 * and timeToNextStep, and stage 1 restores the camera, UI and player input before deactivating the
 * event.
 */
using UnityEngine;
using UnityEngine.UI;


public class Event010KevinExaminesRangerStation : MonoBehaviour 
{
	private AbstractionEventCore eventcore;
	
	AudioClip[] audioclips;

	// Use this for initialization
	void Start ()
	{
		eventcore = gameObject.GetComponent<AbstractionEventCore>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(eventcore.eventIsActivated)
		{
			if(eventcore.eventStage == 0)
			{
				// Counts the shared timer down each frame and leaves it alone once it reaches
				// zero, which is the signal every later step waits for.
				if(eventcore.timeToNextStep > 0)
				{
					eventcore.timeToNextStep -= Time.deltaTime;
					// Snaps small or overshot values to exactly 0. For example, 0.012 minus a
					// 0.016 frame gives -0.004, which becomes 0. Without this the == 0 checks
					// below would never match and the sequence would stall.
					if(eventcore.timeToNextStep < 0.01f)
					{
						eventcore.timeToNextStep = 0;
					}
				}

				if(eventcore.eventStep == 0)
				{
					// Setting this switch first means the negated check in OnTriggerEnter stops
					// the event from being triggered again.
					eventcore.gameManager.SetSwitchStatusByName("kevin suspicious no rangers",true);

					// Stop player from being able to move
					eventcore.gameManager.lockPlayerInput = true;

					// Set a delay so the event starts properly.
					eventcore.timeToNextStep = 1.0f;
					
					eventcore.eventStep++;

					eventcore.gameManager.displayCinematicBars = true;

				}

				if(eventcore.eventStep == 1)
					eventcore.TurnToFaceTarget();                   

				if(eventcore.eventStep == 1 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("Burden Lake was always my favourite place in the world... but...");

					eventcore.timeToNextStep = 3.0f;
					
					eventcore.eventStep += 1;
				}

				if(eventcore.eventStep == 2 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("Where is everyone? Normally there's someone at the desk.");

					eventcore.timeToNextStep = 3.0f;
					
					eventcore.eventStep += 1;
				}

				if(eventcore.eventStep == 3 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("Agh, I don't know if I'll be able to relax this weekend.");
					
					eventcore.timeToNextStep = 3.0f;
					
					eventcore.eventStep += 1;
				}

				if(eventcore.eventStep == 4 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("I've got so much work on my mind right now. Maybe I should go back home");
					
					eventcore.timeToNextStep = 3.0f;
					
					eventcore.eventStep += 1;
				}

				if(eventcore.eventStep == 5 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("to get this work done and just come back to pick you guys up in a couple days.");
					
					eventcore.timeToNextStep = 3.0f;
					
					eventcore.eventStep += 1;
				}

				if(eventcore.eventStep == 6 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("");
					
					eventcore.timeToNextStep = 1.0f;
					
					eventcore.eventStep = 0;

					// Stage 1 is tested right after this block, so it begins in the same frame and
					// waits out the 1.0 second delay set here.
					eventcore.eventStage = 1;
				}
			}

			if(eventcore.eventStage == 1)
			{			
				eventcore.ReturnCameraToNormal();

				if(eventcore.timeToNextStep > 0)
				{
					eventcore.timeToNextStep -= Time.deltaTime;
					if(eventcore.timeToNextStep < 0.01f)
					{
						eventcore.timeToNextStep = 0;
					}
				}

				if(eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("");
					eventcore.gameManager.manager_topUI.textBottom.enabled = false;

					eventcore.gameManager.displayCinematicBars = false;


					// Let the player move again
					eventcore.gameManager.lockPlayerInput = false;

					// End this sequence to save on processing
					eventcore.DeactivateEvent();
				}
			}
		}	
	}


	void OnTriggerEnter(Collider other)
	{
		// Requires a Player-tagged collider, a live game manager, an inactive event, the "ronnie
		// finds box" switch set and this event's own switch still unset.
		if(other.tag == "Player" && 
		   eventcore.gameManager && 
		   !eventcore.eventIsActivated &&
		   eventcore.gameManager.GetSwitchStatusByName("ronnie finds box") &&
		   !eventcore.gameManager.GetSwitchStatusByName("kevin suspicious no rangers")
		  )
		{
			eventcore.ActivateEvent();
		}
	}

}
