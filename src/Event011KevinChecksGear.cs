using UnityEngine;
using UnityEngine.UI;


public class Event011KevinChecksGear : MonoBehaviour 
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
				if(eventcore.timeToNextStep > 0)
				{
					eventcore.timeToNextStep -= Time.deltaTime;
					if(eventcore.timeToNextStep < 0.01f)
					{
						eventcore.timeToNextStep = 0;
					}
				}

				// Step 0 ignores the timer, so it runs on the first active frame. It locks input
				// and records the "kevin checks gear" switch that keeps the trigger from firing
				// twice.
				if(eventcore.eventStep == 0)
				{
					eventcore.gameManager.SetSwitchStatusByName("kevin checks gear",true);

					// Stop player from being able to move
					eventcore.gameManager.lockPlayerInput = true;

					// Set a delay so the event starts properly.
					eventcore.timeToNextStep = 1.0f;
					
					eventcore.eventStep++;

					eventcore.gameManager.displayCinematicBars = true;

				}

				// TurnToFaceTarget is called every frame of the initial 1 second delay while step
				// 1 is current, not just once.
				if(eventcore.eventStep == 1)
					eventcore.TurnToFaceTarget();

				// Each step sets the timer above zero before the next if is tested, so at most one
				// line advances per frame.
				if(eventcore.eventStep == 1 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("Go ahead and grab your bag. Make sure not to leave anything important.");
					
					eventcore.timeToNextStep = 3.0f;
					
					eventcore.eventStep += 1;
				}

				if(eventcore.eventStep == 2 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("We don't need a repeat of our trip to Mt. Gamble.");
					
					eventcore.timeToNextStep = 3.0f;
					
					eventcore.eventStep += 1;
				}

				if(eventcore.eventStep == 3 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("Get the lead out. We're burning daylight... as Grandpa would say.");
					
					eventcore.timeToNextStep = 3.0f;
					
					eventcore.eventStep += 1;
				}

				if(eventcore.eventStep == 4 && eventcore.timeToNextStep == 0)
				{
					eventcore.SetNewPrimaryText("");
										
					eventcore.timeToNextStep = 1.0f;
					
					// eventStep returns to 0 here, so stage 1 depends only on timeToNextStep.
					eventcore.eventStep = 0;
					
					eventcore.eventStage = 1;
				}
			}
			
			if(eventcore.eventStage == 1)
			{			
				// Called on every frame that stage 1 is active, until the timer runs out.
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
		if(other.tag == "Player" && 
		   eventcore.gameManager && 
		   !eventcore.eventIsActivated &&
		   eventcore.gameManager.GetSwitchStatusByName("ronnie checks grandpa box 1") &&
		   !eventcore.gameManager.GetSwitchStatusByName("kevin checks gear")
		   )
		{
			eventcore.ActivateEvent();
		}
	}
	
}
