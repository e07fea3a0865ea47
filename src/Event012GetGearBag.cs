/*
 * Lets the player pick up one of three gear bags through an interactive prompt, then plays a short
 * equipping message and loads the trailhead level. Update first gates the prompt on game switches
 * and turns an accepted prompt into an AbstractionEventCore activation. It then runs the same
 * two-stage timed sequence as the other events, recording the chosen bag on the game manager
 * before leaving.
 */
using UnityEngine;
using UnityEngine.UI;


public class Event012GetGearBag : MonoBehaviour 
{
	private AbstractionEventCore eventcore;
	private EventInteractivePrompt eventPrompt;
	
	AudioClip[] audioclips;

	/// <summary>
	/// Set per object; 1, 2 and 3 select the line shown in step 1. Any other value shows no line
	/// there but is still stored as the equipped bag.
	/// </summary>
	public int bagID = 1;
	
	// Use this for initialization
	void Start ()
	{
		eventcore = gameObject.GetComponent<AbstractionEventCore>();
		eventPrompt = gameObject.GetComponent<EventInteractivePrompt>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Holds the prompt delay at 1.0 every frame while a bag has already been taken or the
		// grandpa box switch is unset. The check below needs exactly 0, so it cannot pass in that
		// case.
		if(eventcore.gameManager.GetSwitchStatusByName("get gear") || !eventcore.gameManager.GetSwitchStatusByName("ronnie checks grandpa box 1"))
		{
			eventPrompt.timeDelayInteraction = 1.0f;
		}

		if(eventPrompt.promptActivated && eventPrompt.timeDelayInteraction == 0)
		{
			// Clearing promptActivated and setting a 6 second delay stop the same prompt from
			// activating the event again on the next frame.
			eventPrompt.timeDelayInteraction = 6;
			eventPrompt.promptActivated = false;
			
			eventcore.ActivateEvent();
		}


		
		if(eventcore.eventIsActivated)
		{
			if(eventcore.eventStage == 0)
			{
				if(eventcore.timeToNextStep > 0)
				{
					eventcore.timeToNextStep -= Time.deltaTime;
					if(eventcore.timeToNextStep < 0.01f)
					{
						eventcore.timeToNextStep = 0;
					}
				}

				if(eventcore.eventStep == 0)
				{
					eventcore.gameManager.SetSwitchStatusByName("get gear",true);

					// Stop player from being able to move
					eventcore.gameManager.lockPlayerInput = true;

					// Set a delay so the event starts properly.
					eventcore.timeToNextStep = 1.0f;
					
					eventcore.eventStep++;

					eventcore.gameManager.displayCinematicBars = true;

				}
															
				if(eventcore.eventStep == 1 && eventcore.timeToNextStep == 0)
				{
					if(bagID == 1)
						eventcore.SetNewPrimaryText("This looks like your bag. It's full of your equipment.");
					if(bagID == 2)
						eventcore.SetNewPrimaryText("This is Kevin's bag. He's a bit finnicky... But take it anyway.");
					if(bagID == 3)
						eventcore.SetNewPrimaryText("This is Ronnie's bag. He won't mind if you carry it for him.");
					
					eventcore.timeToNextStep = 3.0f;
					
					eventcore.eventStep += 1;
				}

				if(eventcore.eventStep == 2 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("Equipping...");
					
					eventcore.timeToNextStep = 3.0f;
					
					eventcore.eventStep += 1;
				}

				if(eventcore.eventStep == 3 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("Gear bag equipped. Time to get hiking. It's a long way to Burden Lake.");
					
					eventcore.timeToNextStep = 3.0f;
					
					eventcore.eventStep += 1;
				}

				if(eventcore.eventStep == 4 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("");
										
					eventcore.timeToNextStep = 1.0f;
					
					eventcore.eventStep = 0;
					
					eventcore.eventStage = 1;
					// The chosen bag is stored only once the last line has been shown, as the
					// sequence enters stage 1.
					eventcore.gameManager.bagEquipped = bagID;
				}
			}
			
			if(eventcore.eventStage == 1)
			{			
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

					// Runs after DeactivateEvent, once the final 1 second delay has elapsed.
					eventcore.gameManager.LoadNextLevel("gameplayTrailheadStart");
				}
			}
		}	
	}
	
}
