/*
 * Runs the scene where Ronnie points out the locked box and sends the player for the key. It is
 * triggered by a "CheckZone" collider once "register camping" is set. Stage 0 steps through timed
 * lines with input locked, and at step 6 also plays the assigned car Animation along with the
 * line. Step 7 blanks the text, and step 8, which has no timer check, hands over to stage 1 in the
 * same frame. Setting "ronnie finds box" at step 0 stops re-triggering.
 */
using UnityEngine;

public class Event007RonnieFindBox1 : MonoBehaviour {
	
	//Reference Components
	private AbstractionEventCore eventcore;
	public AudioClip[] audioclips;
	
	//referenced objects
	public Animation carAnimation;
	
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
					eventcore.gameManager.SetSwitchStatusByName("ronnie finds box", true);
					eventcore.gameManager.lockPlayerInput = true;
					eventcore.timeToNextStep = 1.0f;
					eventcore.eventStep++;
					eventcore.gameManager.displayCinematicBars = true;
				}
				// Facing runs every frame of the initial 1 s wait.
				if (eventcore.eventStep == 1)
				{
					eventcore.TurnToFaceTarget();	
				}
				if (eventcore.eventStep == 1 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("Hey, come here! Check this out! It looks eaxctly like those old");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 2 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("boxes Grandpa used to keep in his shed. It's got your name on it, too.");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 3 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("It's locked. Hey, didn't you say that old letter from Grandpa Henry");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 4 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("came with an old key? Your brough it with you, didn't you?");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 5 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText("What are you waiting for? Head to the car and get it!");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 6 && eventcore.timeToNextStep == 0f)
				{
					// carAnimation is used here with no null check, so it has to be assigned
					// before step 6 is reached.
					carAnimation.Play();
					eventcore.SetNewPrimaryText("I wanna see if it'll open this box!");
					eventcore.timeToNextStep = 3.0f;
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 7 && eventcore.timeToNextStep == 0f)
				{
					eventcore.SetNewPrimaryText(string.Empty);
					eventcore.timeToNextStep = 1f;
					// Step 8 is tested right after this in the same Update and needs no expired
					// timer. It therefore runs at once and replaces this 1 s with 1.5 s.
					eventcore.eventStep += 1;
				}
				if (eventcore.eventStep == 8)
				{
					eventcore.SetNewPrimaryText(string.Empty);
					// Example: lines come at 1, 4, 7, 10, 13 and 16 s and step 7 fires at 19 s.
					// Stage 1 then starts that frame with 1.5 s and the scene ends near 20.5 s.
					eventcore.timeToNextStep = 1.5f;
					eventcore.eventStep = 0;
					eventcore.eventStage = 1;
				}
			}
			if (eventcore.eventStage == 1)
			{
				// Called every frame of stage 1, including the frame in which the stage is
				// entered.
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
		if (other.tag == "CheckZone" && eventcore.gameManager)
		{
			// Needs registration started and this scene not yet seen.
			if (!eventcore.eventIsActivated && !eventcore.gameManager.GetSwitchStatusByName("ronnie finds box") && eventcore.gameManager.GetSwitchStatusByName("register camping"))
			{
				eventcore.ActivateEvent();
			}
		}
	}
}
