/*
 * Starts an EX mode mission: it fades out, resets EX mode data, applies the mission selector's
 * data, then loads a loader scene two seconds later. The event fires from an interactive prompt
 * or, when no prompt is assigned, when the player enters the trigger. Update drives the event
 * core's stages: stage 0 does the setup once and moves to stage 1, which counts down half a
 * second, then clears the bottom text and deactivates the event.
 */
using UnityEngine;

public class EventStartEXModeMission : MonoBehaviour
{
	public string dialogueText = string.Empty;
	public float displayTime = 5f;
	public AbstractionEXModeMissionSelection missionSelector;
	
	
	private AbstractionEventCore eventcore;
	private AudioClip[] audioclips;
	public EventInteractivePrompt eventPrompt;
	public string missionRoom;
	[Space(15)]

	private AbstractionFadeTransitionManager fadeManager;
	private AbstractionGameManager gameManager;

	void Start() {
		eventcore = gameObject.GetComponent<AbstractionEventCore>();
		
		if (fadeManager == null) {
			fadeManager = FindObjectOfType<AbstractionFadeTransitionManager>();
		}
		gameManager = AbstractionGameManager.Instance;
	}

	void Update() {

		// Setting a nonzero delay and clearing promptActivated stops this branch from firing again
		// on the next frames.
		if (eventPrompt != null && eventPrompt.promptActivated && eventPrompt.timeDelayInteraction == 0f) {
			eventPrompt.timeDelayInteraction = 6f;
			eventPrompt.promptActivated = false;
			eventcore.ActivateEvent();
		}

		if (eventcore.eventIsActivated) {
			if (eventcore.eventStage == 0) {

				if (eventPrompt != null && eventPrompt.controllableActor != null) {
					eventPrompt.controllableActor.ApplyCharacterDataToGameData();
					eventPrompt.controllableActor.playerBehaviour.inputLock = true;
				}

				// The room name is stored on the game manager before FinishTeleport changes scene.
				gameManager.nextRoomToLoad = missionRoom;

				if (fadeManager != null) {
					fadeManager.TriggerFadeOut();
				}
				
				gameManager.ResetEXModeData();
				
				missionSelector.gameObject.SetActive(true);
				missionSelector.enabled = true;
				missionSelector.ApplyMissionDataToGameData();
				
				// FinishTeleport runs two seconds later, after stage 1's half-second countdown has
				// ended the event.
				Invoke("FinishTeleport", 2);
				eventcore.timeToNextStep = 0.5f;
				eventcore.eventStage = 1;
			}
			if (eventcore.eventStage == 1) {		
				if (eventcore.timeToNextStep > 0f) {
					eventcore.timeToNextStep-=Time.deltaTime;
					// Snapping small or negative leftovers to exactly 0 lets the equality check
					// below pass; for example, 0.005 or -0.01 becomes 0.
					if (eventcore.timeToNextStep < 0.01f) {
						eventcore.timeToNextStep = 0f;
					}
				}
				if (eventcore.timeToNextStep == 0f) {

					if (eventcore.gameManager.manager_topUI.textBottom.text != "dialogueText") {
						eventcore.gameManager.manager_topUI.textBottom.enabled = false;
						eventcore.gameManager.displayCinematicBars = false;
					} else {
						eventcore.SetNewPrimaryText(string.Empty);
					}

					eventcore.DeactivateEvent();
				}
			}
		}
	}

	void OnTriggerEnter(Collider other) {

		if (eventPrompt == null) { // only trigger if there is no prompt
			if (other.tag == "Player" && eventcore && eventcore.gameManager && eventcore.eventIsActivated == false) {
				eventcore.ActivateEvent();
			}
		}
	}

	void FinishTeleport() {

		Resources.UnloadUnusedAssets();

		UnityEngine.SceneManagement.SceneManager.LoadScene("loadNextScene");
	}
}
