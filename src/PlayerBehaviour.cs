using UnityEngine;

/// <summary>
/// Player controller beside AbstractionControllableActor, a CharacterController and a
/// CameraBehaviour. It reads the game manager's control layer, moves relative to the camera yaw and
/// drives prompts, attacks, grapple escapes and ladder climbs. ReleaseInputLock, ReleaseGunLock,
/// ProcessGrapplingDamage, AllowGrappleInput and SetDefeatAnimation are called by name through Invoke.
/// </summary>
public class PlayerBehaviour : MonoBehaviour
{
	AbstractionGameManager gameManager;
	ElrilioControlLayer controlLayer;
	CharacterController characterController;

	public AbstractionControllableActor controllableActor;
	public CameraBehaviour cameraBehaviour;
	public Animator playerAnimator;
	public GameObject grapplerPosition;

	public bool inputLock;
	public bool aim;
	public bool gunLock;
	public bool crouch;

	[Space(10)] [Header("Movement")] [Space(10)]
	public float walkSpeed = 2.5f;
	public float runSpeed = 5f;
	public float crouchSpeed = 1.2f;
	public float turnSpeed = 10f;
	public float gravity = 20f;
	public float cameraTurnSpeed = 300f;

	[Space(10)] [Header("Grapple")] [Space(10)]
	public bool isGrappling;
	public bool allowGrappleInput;
	public float grappleMomentum;
	public float grappleMomentumToBreakFree = 100f;

	[Space(10)] [Header("Ladder")] [Space(10)]
	public bool isLadderClimbing;
	public bool readyToClimb;
	public float ladderClimbSpeed = 1.5f;

	//controls of this frame, written only by ReadControls
	Vector2 inputMove, inputLook;
	bool inputInteract, inputAttack, inputAim, inputRun, inputCrouch, inputItemMenu, inputBreakFree;

	float fallSpeed;
	bool aimShown;
	Transform climbBase, climbTop, climbStopOff;
	float climbProgress;
	EventInteractivePrompt activatedPrompt;
	AbstractionSoundZone soundZone;
	AbstractionEnemy specialAttackTarget;

	void Awake()
	{
		// AbstractionRoomManager turns the camera right after Instantiate, before Start.
		if (cameraBehaviour == null)
		{
			cameraBehaviour = GetComponent<CameraBehaviour>();
		}
	}

	void Start()
	{
		gameManager = AbstractionGameManager.Instance;
		gameManager.playerController = this;
		controlLayer = gameManager.controlLayer;

		if (controllableActor == null)
		{
			controllableActor = GetComponent<AbstractionControllableActor>();
		}

		if (cameraBehaviour == null)
		{
			cameraBehaviour = GetComponent<CameraBehaviour>();
		}

		if (playerAnimator == null)
		{
			playerAnimator = GetComponentInChildren<Animator>();
		}

		characterController = GetComponent<CharacterController>();
		soundZone = GetComponentInChildren<AbstractionSoundZone>();
	}

	void Update()
	{
		if (gameManager.paused)
		{
			return;
		}

		// A grapple locks input, but the presses that break free are still read.
		bool readInput = !gameManager.lockPlayerInput && !controllableActor.hasEventActivated && (!inputLock || isGrappling);

		inputMove = Vector2.zero;
		if (readInput)
		{
			ReadControls();

			if (!cameraBehaviour.cameraLocked)
			{
				cameraBehaviour.camAngleX += inputLook.x * cameraTurnSpeed * Time.deltaTime;
				cameraBehaviour.camAngleZ -= inputLook.y * cameraTurnSpeed * Time.deltaTime;
			}
		}

		if (isLadderClimbing)
		{
			ProcessLadderClimb();
		}
		else
		{
			readyToClimb = false;

			// Whoever set aim (input, an event, the room's spawn), the player faces the camera yaw.
			if (aim)
			{
				SnapRotationToCamera();
			}

			if (isGrappling)
			{
				inputMove = Vector2.zero;
				if (readInput && allowGrappleInput && inputBreakFree)
				{
					BuildGrappleMomentum();
				}
			}
			else if (readInput)
			{
				ProcessActions();
			}

			ProcessMovement();
		}

		ProcessAimState();
	}

	/// <summary>
	/// The one place where the control layer meets actions. A activates the prompt in focus, ZL
	/// attacks (fires the main weapon while aiming, else swings or throws the sub weapon), L held
	/// aims, R held runs, B held crouches, X opens the item menu. While grappled, A or ZL presses
	/// build the momentum to break free.
	/// </summary>
	void ReadControls()
	{
		inputMove = controlLayer.ControlStickLeft;
		inputLook = controlLayer.ControlStickRight;
		inputInteract = controlLayer.buttonPressed.A;
		inputAttack = controlLayer.buttonPressed.ZL;
		inputAim = controlLayer.buttonHeld.L;
		inputRun = controlLayer.buttonHeld.R;
		inputCrouch = controlLayer.buttonHeld.B;
		inputItemMenu = controlLayer.buttonPressed.X;
		inputBreakFree = controlLayer.buttonPressed.A || controlLayer.buttonPressed.ZL;
	}

	void ProcessActions()
	{
		aim = inputAim;
		crouch = inputCrouch;

		if (inputItemMenu)
		{
			controllableActor.OpenCloseItemMenu();
		}

		// The prompt is kept so a special attack it starts knows its enemy.
		if (inputInteract && controllableActor.currentPromptInFocus != null)
		{
			activatedPrompt = controllableActor.currentPromptInFocus;
			controllableActor.ActivateEventPrompt();
		}

		if (inputAttack && !gunLock)
		{
			PerformAttack();
		}
	}

	void PerformAttack()
	{
		AbstractionWeapon weapon = controllableActor.equippedWeaponSub;
		if (aim)
		{
			weapon = controllableActor.equippedWeaponMain;
		}

		if (weapon == null)
		{
			return;
		}

		// Guns fire and throwables are thrown through the weapon, which calls PerformGunAttack.
		if (aim || weapon.itemData.itemWeaponIsThrowingType)
		{
			weapon.AttemptShootWeapon();
			return;
		}

		weapon.SetWeaponVisibility(true);
		playerAnimator.SetInteger("AttackType", weapon.itemData.itemAnimationType);
		playerAnimator.SetTrigger("Attack");

		weapon.CancelInvoke("EnableAttackHitBox");
		weapon.CancelInvoke("DisableAttackHitBox");
		weapon.Invoke("EnableAttackHitBox", weapon.itemData.startHitBoxDelay);
		weapon.Invoke("DisableAttackHitBox", weapon.itemData.startHitBoxDelay + weapon.itemData.hitBoxLifespan);

		gunLock = true;
		CancelInvoke("ReleaseGunLock");
		Invoke("ReleaseGunLock", weapon.itemData.GetCalculatedRecycleTime(controllableActor.itemInInventoryLevel3[weapon.slotInInventory]));
	}

	/// <summary>
	/// Aiming shows the main weapon with its laser; lowering it hides both.
	/// </summary>
	void ProcessAimState()
	{
		if (controllableActor.equippedWeaponMain != null)
		{
			controllableActor.equippedWeaponMain.SetLaserVisiblity(aim);

			if (aim != aimShown)
			{
				controllableActor.equippedWeaponMain.SetWeaponVisibility(aim);
			}
		}

		aimShown = aim;
		playerAnimator.SetBool("Aim", aim);
	}

	void ProcessMovement()
	{
		Vector3 motion = Vector3.zero;
		int speedAnimation = 0;

		if (inputMove != Vector2.zero)
		{
			// Stick up moves away from the camera.
			Vector3 direction = Quaternion.Euler(0f, cameraBehaviour.camAngleX, 0f) * new Vector3(inputMove.x, 0f, inputMove.y);

			float speed = walkSpeed;
			speedAnimation = 1;
			if (crouch)
			{
				speed = crouchSpeed;
			}
			else if (inputRun)
			{
				speed = runSpeed;
				speedAnimation = 2;
			}

			// Agility 100 is the base speed; 150 moves half as fast again.
			motion = direction * (speed * controllableActor.GetCalculatedAgility() / 100f);

			if (!aim)
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), turnSpeed * Time.deltaTime);
			}
		}

		playerAnimator.SetInteger("Speed", speedAnimation);

		// Moving makes noise that idle enemies in the sound zone hear: running furthest, crouching least.
		if (soundZone != null)
		{
			soundZone.isActivated = speedAnimation > 0;
			soundZone.SetRange(speedAnimation == 0 ? 0 : crouch ? controllableActor.soundRangeCrawl : speedAnimation == 2 ? controllableActor.soundRangeRun : controllableActor.soundRangeWalk);
		}
		playerAnimator.SetBool("Crouch", crouch);

		if (characterController.isGrounded)
		{
			fallSpeed = 0f;
		}

		fallSpeed -= gravity * Time.deltaTime;
		motion.y = fallSpeed;

		characterController.Move((motion + controllableActor.recoilMomentum) * Time.deltaTime);
	}

	public void SnapRotationToCamera()
	{
		transform.rotation = Quaternion.Euler(0f, cameraBehaviour.camAngleX, 0f);
	}

	/// <summary>
	/// 0 talk, 1 key item, 2 consumable, 3 equip.
	/// </summary>
	public void PerformGesture(int gestureID)
	{
		playerAnimator.SetInteger("GestureID", gestureID);
		playerAnimator.SetTrigger("Gesture");
	}

	/// <summary>
	/// Called by the weapon for each shot or throw; the gun stays locked for the recycle time.
	/// </summary>
	public void PerformGunAttack(int attackType, float recycleTime)
	{
		playerAnimator.SetInteger("AttackType", attackType);
		playerAnimator.SetTrigger("Shoot");

		gunLock = true;
		CancelInvoke("ReleaseGunLock");
		Invoke("ReleaseGunLock", recycleTime);
	}

	public void ReleaseGunLock()
	{
		gunLock = false;
	}

	public void ReleaseInputLock()
	{
		inputLock = false;
	}

	public void SetDefeatAnimation()
	{
		playerAnimator.SetBool("Defeated", true);
	}

	/// <summary>
	/// The enemy is the one under the prompt the player last activated with A. Without one (a
	/// mission end) only the animation, lock and invincibility happen.
	/// </summary>
	public void PerformSpecialAttack()
	{
		specialAttackTarget = null;
		if (activatedPrompt != null)
		{
			specialAttackTarget = activatedPrompt.GetComponentInParent<AbstractionEnemy>();
			activatedPrompt = null;
		}

		aim = false;
		if (specialAttackTarget != null)
		{
			Vector3 direction = specialAttackTarget.transform.position - transform.position;
			direction.y = 0f;
			transform.rotation = Quaternion.LookRotation(direction);
		}

		playerAnimator.SetTrigger("SpecialAttack");

		inputLock = true;
		CancelInvoke("ReleaseInputLock");
		Invoke("ReleaseInputLock", controllableActor.specialAttackAnimationDuration);

		controllableActor.invincible = true;
		controllableActor.CancelInvoke("EndInvincibility");
		controllableActor.Invoke("EndInvincibility", controllableActor.specialAttackInvincibleTime);

		CancelInvoke("ApplySpecialAttackHit");
		Invoke("ApplySpecialAttackHit", controllableActor.specialAttackHitboxWindupTime);
	}

	/// <summary>
	/// Piercing 4 meets every armor level, so the hit always staggers; the enemy stays stunned for
	/// the hit box's lifespan.
	/// </summary>
	void ApplySpecialAttackHit()
	{
		if (specialAttackTarget != null && specialAttackTarget.currentHealth > 0)
		{
			Vector3 direction = (specialAttackTarget.transform.position - transform.position).normalized;
			specialAttackTarget.AcceptDamage(controllableActor.specialAttackPower, 4, controllableActor.specialAttackHitboxLifespan, 2, direction, 0);

			if (specialAttackTarget.currentHealth <= 0 && gameManager.gameMode == 1)
			{
				gameManager.EXModeKOsBySpecialAttackCurrent++;
			}
		}
	}

	public void AllowGrappleInput()
	{
		allowGrappleInput = true;
	}

	/// <summary>
	/// Repeats every 1.5 s while grappled. As at the grapple's start, invincibility is cut to 1 s so
	/// the next tick can land.
	/// </summary>
	public void ProcessGrapplingDamage()
	{
		controllableActor.ReceiveDamage(controllableActor.grapplingEnemy.strength, 0, 0f, 4, Vector3.zero);

		if (controllableActor.currentHealth > 0)
		{
			controllableActor.CancelInvoke("EndInvincibility");
			controllableActor.Invoke("EndInvincibility", 1f);
			Invoke("ProcessGrapplingDamage", 1.5f);
		}
	}

	/// <summary>
	/// Each press adds the grapple power (35 at the default stat), so three presses break free.
	/// </summary>
	void BuildGrappleMomentum()
	{
		grappleMomentum += controllableActor.GetCalculatedGrapplePower();

		if (grappleMomentum >= grappleMomentumToBreakFree)
		{
			AbstractionEnemy enemy = controllableActor.grapplingEnemy;
			BreakGrapplingExternally();
			enemy.EndGrappling();
		}
	}

	/// <summary>
	/// Ends the player's side of a grapple. allowGrappleInput is cleared first, so the enemy's
	/// EndGrappling does not call back here.
	/// </summary>
	public void BreakGrapplingExternally()
	{
		allowGrappleInput = false;
		grappleMomentum = 0;
		CancelInvoke("AllowGrappleInput");
		CancelInvoke("ProcessGrapplingDamage");

		controllableActor.grapplingEnemy = null;
		controllableActor.EndGrappling();

		if (controllableActor.uiTop != null)
		{
			controllableActor.uiTop.SetGrapplingHUDVisibility(false, false);
		}
	}

	/// <summary>
	/// Puts the player at the ladder's base facing it. Up on the left stick climbs, down goes back
	/// toward the base, and reaching the top steps off at ladderForward.
	/// </summary>
	public void StartLadderClimb(int climbType, Transform ladderBase, Transform ladderTop, Transform ladderForward)
	{
		climbBase = ladderBase;
		climbTop = ladderTop;
		climbStopOff = ladderForward;
		climbProgress = 0f;
		fallSpeed = 0f;

		transform.position = ladderBase.position;
		transform.rotation = Quaternion.Euler(0f, ladderBase.eulerAngles.y, 0f);

		aim = false;
		isLadderClimbing = true;
		readyToClimb = true;
		playerAnimator.SetInteger("LadderClimb", climbType);

		// The ladder event locked input to turn the player; on the ladder the stick climbs.
		CancelInvoke("ReleaseInputLock");
		inputLock = false;
	}

	void ProcessLadderClimb()
	{
		// The climb prompt shows while the player waits on the ladder.
		readyToClimb = inputMove.y == 0f;

		float ladderLength = Vector3.Distance(climbBase.position, climbTop.position);
		climbProgress = Mathf.Clamp01(climbProgress + inputMove.y * ladderClimbSpeed * Time.deltaTime / ladderLength);
		transform.position = Vector3.Lerp(climbBase.position, climbTop.position, climbProgress);

		if (climbProgress >= 1f)
		{
			transform.position = climbStopOff.position;
			isLadderClimbing = false;
			readyToClimb = false;
			playerAnimator.SetInteger("LadderClimb", 0);
		}
	}
}
