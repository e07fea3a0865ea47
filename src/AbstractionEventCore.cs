/*
 * Holds one interactive event or pickup in the scene. Start uses the game manager's pickup
 * conditions and a named switch to decide whether the object stays, then appends the item, skill
 * or currency to the prompt title. ActivateEvent and DeactivateEvent bracket an event: they reset
 * the stage and step counters, toggle the event collider and the player's hasEventActivated flag,
 * and clear the prompt. The remaining methods drive linked animators, the bottom message bar and
 * the player camera.
 */
using UnityEngine;

public class AbstractionEventCore : MonoBehaviour
{
	// Events called by other objects, such as switches
	[HideInInspector]
	public AbstractionGameManager gameManager;
	
	public EventInteractivePrompt prompt;
	
	[Header("Items")]
	[Space(10)]
	public DatabaseAbstractionInventoryItem itemPickup;
	public int itemQuantity;
	
	[HideInInspector]
	public bool preventRepeatTrigger;
	public int pickupCurrency;

	// Events to upgrade a controllable actor's parts
	public int upgradePartType;
	public int attachedSkill;
	public int boostedStatLevels;

	[HideInInspector]
	public float timeToNextStep;

	[HideInInspector]
	public int eventStage;
	[HideInInspector]
	public int eventStep;
	public bool autoProgress;
	public int conditionBranch;

	public bool readyToProgress;

	public bool eventIsActivated;
	public GameObject targetViewingObject;
	[Header("Event Behaviour")]
	[Space(10)]
	public string switchName;

	public bool onlyTriggerDialogueOnce;
	
	// Animations/Custom Characters we want to see, linked in directly
	public Animator[] animationManager;
	
	public bool destroyOnEnd;
	public bool forceHeal;
	public AbstractionControllableActor controllableActor;
	public Collider eventCollider;
	AbstractionCore core;

	// Use this for initialization
	void Start ()
	{
		core = AbstractionCore.Instance;
		gameManager = AbstractionGameManager.Instance;
		prompt = GetComponent<EventInteractivePrompt>();
		if (eventCollider == null)
		{
			eventCollider = GetComponentInChildren<Collider>();
		}
		// A negative itemSwitchID skips the lookup; otherwise a condition of 1 at that index
		// removes the object, destroying it or only deactivating it depending on
		// forceDestructionViaSwitch.
		if (itemSwitchID > -1 && gameManager.gameItemPickupCondition[itemSwitchID] == 1)
		{
			if (forceDestructionViaSwitch)
			{
				Destroy(gameObject);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		if (switchName != string.Empty)
		{
			// The object survives only if the switch's current value is allowed: with both flags
			// left true it always stays, and clearing existIfSwitchIsTrue removes it once the
			// switch is on.
			if ((gameManager.GetSwitchStatusByName(switchName) && !existIfSwitchIsTrue) ||
				(!gameManager.GetSwitchStatusByName(switchName) && !existIfSwitchIsFalse))
			{
				if (forceDestructionViaSwitch)
				{
					Destroy(gameObject);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
		}
		
		RefreshItemPickupText();
	}

	public void RefreshItemPickupText()
	{
		if (itemPickup != null)
		{
			if (prompt != null)
			{
				// Each call appends again rather than replacing: a title "Take" with item "Key"
				// becomes "Take Key", and an attached skill adds " + (name)". Skill index 0 is
				// never shown.
				prompt.interactionTitle += " " + itemPickup.itemName;

				if (attachedSkill > 0 && attachedSkill < core.databaseSkills.Length)
				{
					prompt.interactionTitle += " + " + "(" + core.databaseSkills[attachedSkill].skillName + ")";
				}
			}
		}
		else if (pickupCurrency > 0 && prompt != null)
		{
			prompt.interactionTitle += " " + pickupCurrency;
		}
	}

	public int itemSwitchID = -1;
	public bool existIfSwitchIsTrue = true;
	public bool existIfSwitchIsFalse = true;

	public void SetNewAnimation(int inAnimator, string inAnimationName)
	{
		// Normalized time 0 starts the state at its beginning.
		animationManager[inAnimator].Play(inAnimationName, -1, 0);
	}

	public void SetNewPrimaryText(string inText)
	{
		if (gameManager != null)
		{
			gameManager.manager_topUI.imageMessageBackbar.enabled = true;
			gameManager.manager_topUI.textBottom.enabled = true;
			gameManager.manager_topUI.textBottom.text = inText;

			// An empty string hides both the text and its back bar instead of showing an empty
			// bar.
			if (inText == string.Empty)
			{
				gameManager.manager_topUI.textBottom.enabled = false;
				gameManager.manager_topUI.imageMessageBackbar.enabled = false;
			}
		}
	}

	public void ActivateEvent()
	{
		if (preventRepeatTrigger)
		{
			return;
		}

		// Once set, preventRepeatTrigger makes every later call return at the top, so the event
		// runs a single time.
		if (onlyTriggerDialogueOnce) { preventRepeatTrigger = true; }
		
		eventStage = 0;
		eventStep = 0;
		readyToProgress = false;
		timeToNextStep = 1;
		eventIsActivated = true;
		gameManager.manager_topUI.textBottom.text = string.Empty;

		// The collider stays off until DeactivateEvent, so the event cannot be triggered again
		// while it runs.
		if (eventCollider != null)
		{
			eventCollider.enabled = false;
		}
		
		// Prevent player from being in combat
		if (gameManager.playerController != null)
		{
			gameManager.playerController.controllableActor.hasEventActivated = true;
			if (forceHeal)
			{
				gameManager.playerController.controllableActor.currentHealth = gameManager.playerController.controllableActor.GetCalculatedMaxHealth();
			}
		}
		if (prompt.controllableActor != null)
		{
			// Ditch the prompt and interaction
			prompt.controllableActor.currentPromptInFocus = null;
			prompt.controllableActor.playerBehaviour.crouch = false;
			prompt.controllableActor.ResetPrompt();

			// The camera yaw is set to the direction from the player to this object; only the y
			// Euler angle is used, so height differences do not tilt the view.
			if (makePlayerTurnToFace)
			{
				Vector3 directionPosition = transform.position - prompt.controllableActor.transform.position;
				Quaternion rotation = Quaternion.LookRotation(directionPosition, Vector3.up);

				prompt.controllableActor.playerBehaviour.cameraBehaviour.SetCameraRotation(rotation.eulerAngles.y);
				prompt.controllableActor.playerBehaviour.aim = true;
				prompt.controllableActor.playerBehaviour.SnapRotationToCamera();
			}
		}
	}
	public bool forceDestructionViaSwitch;
	public bool makePlayerTurnToFace;

	public void DeactivateEvent()
	{
		eventStage = 0;
		eventStep = 0;
		readyToProgress = false;
		timeToNextStep = 0;
		eventIsActivated = false;
		
		if (eventCollider != null)
		{
			eventCollider.enabled = true;
		}

		// Return player to combat capable status
		if (gameManager.playerController != null)
		{
			gameManager.playerController.controllableActor.hasEventActivated = false;
		}
		if (prompt.controllableActor != null)
		{
			prompt.controllableActor.hasEventActivated = false;
			prompt.controllableActor.invincible = false;
			prompt.controllableActor.currentPromptInFocus = null;
			prompt.controllableActor.ResetPrompt();
		}

	  	if (destroyOnEnd)
	  	{
	  		gameObject.SetActive(false);
	  	}
	}

	void ResetMessage()
	{
		SetNewPrimaryText(string.Empty);
		gameManager.manager_topUI.textBottom.enabled = false;
	}
	
	public void MakePlayerFaceObject()
	{
	}

	float rotationSpeed = 3;

	/// <summary>
	/// Must be called every frame: each call closes rotationSpeed × deltaTime of the yaw gap, about
	/// 5% per frame at 60 fps. LerpAngle takes the short way round, for example from 350 to 10
	/// degrees through 0.
	/// </summary>
	public void TurnToFaceTarget()
	{
		CameraBehaviour cameraBehaviour = gameManager.playerController.cameraBehaviour;
		Quaternion rotation = Quaternion.LookRotation(targetViewingObject.transform.position - cameraBehaviour.transform.position, Vector3.up);
		cameraBehaviour.SetCameraRotation(Mathf.LerpAngle(cameraBehaviour.camAngleX, rotation.eulerAngles.y, rotationSpeed * Time.deltaTime));
	}
	
	/// <summary>
	/// Eases camAngleX back toward the camera transform's own yaw, one step per call in the same
	/// way.
	/// </summary>
	public void ReturnCameraToNormal()
	{
		CameraBehaviour cameraBehaviour = gameManager.playerController.cameraBehaviour;
		cameraBehaviour.SetCameraRotation(Mathf.LerpAngle(cameraBehaviour.camAngleX, cameraBehaviour.transform.eulerAngles.y, rotationSpeed * Time.deltaTime));
	}
}
