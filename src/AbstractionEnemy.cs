/*
 * Drives one enemy through timed Invoke loops and per-frame movement. Start seeds a repeating
 * attack attempt and a repeating distance check. Update turns the enemy toward its target and
 * moves it through the CharacterController, and AcceptDamage applies stagger, knockback, special
 * build-up and defeat. behaviorMode, the waiting flags and recoilMomentum are the shared state,
 * and attack, stun, grapple and recoil each stop or redirect movement while set. In EX mode
 * (gameMode 1) the enemy also updates the game manager's enemy, KO and EXP counters.
 */
using UnityEngine;

public class AbstractionEnemy : MonoBehaviour {
	public bool isNormalEnemy = true;
	public bool stopMusicOnDefeat;
	private AbstractionGameManager gameManager;
	public int enemyID;
	public int enemyLevel = 1;
	// Vitals
	public int maximumHealth = 100;
	public int currentHealth = 100;
	public int strength;
	public int forceResistance;
	[Space(10)]
	[Range(0,4)]
	public int armorLevel;
	/// <summary>
	/// With 5, hits one to six that fail to stagger only add build-up, and the seventh staggers
	/// regardless of armor.
	/// </summary>
	public int maxStunBuildup = 5;
	[Range(0,30)]
	public int maxSpecialBuildup = 10;
	public bool slowsDownWhenInjured;
	public float aggressiveness;
	// Movement
	public float movementSpeed;
	public float walkSpeed = 3;
	public float runSpeed = 5.5f;
	public float grappleMovementSpeed;
	public float attackSpeed = 5;
	[Space(10)]
	public float turnSpeed = 5;
	public float knockbackInfluence = 1;
	[Space(10)]
	[Header("Attack Behavior")]
	public AbstractionEnemyAttack[] possibleAttacks;
	public Collider[] hitBoxes;
	/// <summary>
	/// Like walkingDistance and attackInitiationRange, this is compared with distanceToTarget,
	/// which is a squared distance, so 0.5 means about 0.71 units.
	/// </summary>
	public float minimumDistance = 0.5f;
	public float walkingDistance = 2;
	public float attackInitiationRange = 1;
	public float attackAttemptRecycleTime = 2;
	public float attackCooldownTime = 5;
	public float attackDurationTime = 1.5f;
	/// <summary>
	/// The roll runs from 0 to this size minus one, and a 0 starts a grapple charge, so the default
	/// 5 charges on about one attempt in five.
	/// </summary>
	public int attackDieRollSize = 5;
	public float grappleTime = 2;
	public bool canGrapple = true;
	public bool canAttack = true;
	[Space(10)]
	public GameObject defeatEffect;
	public float deathSequenceTime = 2;
	public Animator animator;
	public float flyingHeight;
	public Vector3 movement;
	private CharacterController controller;
	/// <summary>
	/// Squared distance, refreshed only by CheckDistanceToTarget every 1.1 to 1.6 s; 999 stands for
	/// no target and selects run speed.
	/// </summary>
	private float distanceToTarget = 999;
	public float itemDropRate = 0.8f;
	public float itemDropRateItem = 0.5f;
	public int baseEXPGain = 10;
	public int baseMoneyGain = 10;

	public AbstractionControllableActor targetActor;
	public bool alerted;
	public int behaviorMode;				// 0 NEUTRAL/IDLE, 1 - MOVING, 2 - CHASING, 3 - ATTACK, 4 - BLOCKED
	public bool autoAttackPlayer;
	public bool waitingForAttackCooldown;
	public bool waitingForDamageStun;
	public bool isGrappling;
	public bool isCharging;
	public Vector3 recoilMomentum;
	private Vector3 bufferedRotationTarget;
	public AudioSource audioMove;
	public AudioSource audioGrowl;
	public AudioSource audioAttack;
	public LayerMask layerMaskPathfinding;
	public GameObject specialAttackPrompt;
	public Collider specialAttackTrigger;
	public Collider grappleTrigger;
	public GameObject grapplingLockedPosition;
	public bool temporaryMovementLock;
	private float currentMoveSpeed;
	private Camera mainCamera;
	private int stunBuildup;
	/// <summary>
	/// Set in Start to 20% of maximumHealth, so 100 gives 20; at or below it, slowsDownWhenInjured
	/// forces walking.
	/// </summary>
	private int injuredHealth;
	private int currentSpecialBuildUp;
	public GameObject[] specialTriggerHitbox;
	public GameObject[] lootItems;
	// Use this for initialization
	void Start () {
		gameManager = AbstractionGameManager.Instance;
		currentHealth = maximumHealth;
		if (animator == null)
		{
			animator = GetComponentInChildren<Animator>();
		}
		controller = GetComponent<CharacterController>();
		if (grappleTrigger != null)
		{
			grappleTrigger.enabled = false;
		}
		Invoke("AttemptPerformAttack", attackAttemptRecycleTime);
		Invoke("CheckDistanceToTarget", 1);
		EndSpecialAttackPrompt();
		if (hitBoxes.Length > 0)
		{
			for (int i = 0; i < hitBoxes.Length; i++)
			{
				hitBoxes[i].enabled = false;
			}
		}
		if (specialTriggerHitbox.Length > 0)
		{
			for (int i = 0; i < specialTriggerHitbox.Length; i++)
			{
				// The int overload excludes the upper bound, so the roll is 0, 1 or 2 and each
				// hitbox is active with a one in three chance.
				int hitboxRoll = Mathf.RoundToInt(Random.Range(0,3));
				if (hitboxRoll == 0)
				{
					specialTriggerHitbox[i].SetActive(true);
				}
				else
				{
					specialTriggerHitbox[i].SetActive(false);
				}
			}
		}
		// AcceptDamage decrements under the same condition on defeat, and
		// AbstractionEnemySpawnPoint compares this count with the maximum.
		if (isNormalEnemy && gameManager.gameMode == 1)
		{
			gameManager.EXModeCurrentEnemyCount++;
		}
		injuredHealth = Mathf.RoundToInt(maximumHealth*0.2f);
	}
	
	/// <summary>
	/// Only the animator's child model moves: up by 2 units per second to flyingHeight while alive,
	/// and back down to 0 at the same rate once defeated.
	/// </summary>
	private void ProcessFlying()
	{
		if (currentHealth > 0)
		{
			if (flyingHeight > 0)
			{
				if (animator.gameObject.transform.localPosition.y < flyingHeight)
				{
					Vector3 modelPos = animator.gameObject.transform.localPosition;
					modelPos.y += 2* Time.deltaTime;
					if (modelPos.y > flyingHeight)
					{
						modelPos.y = flyingHeight;
					}
					animator.gameObject.transform.localPosition = modelPos;
				}
			}
		}
		else
		{
			if (animator.gameObject.transform.localPosition.y > 0)
			{
				Vector3 modelPos = animator.gameObject.transform.localPosition;
				modelPos.y -= 2* Time.deltaTime;
				if (modelPos.y < 0)
				{
					modelPos.y = 0;
				}
				animator.gameObject.transform.localPosition = modelPos;
			}
		}
	}

	// Enemy's local update
	void Update () {
		if (gameManager.paused)
		return;

		if (flyingHeight != 0)
		{
			ProcessFlying();
		}
		ProcessSpecialAttackPromptAngle();
		
		// While grappled, the enemy eases toward the anchor by 10 × deltaTime per frame and copies
		// its rotation; the return skips targeting, movement and recoil.
		if (isGrappling)
		{
			if (grapplingLockedPosition != null)
			{
				transform.position = Vector3.Lerp(transform.position, grapplingLockedPosition.transform.position, 10*Time.deltaTime);
				transform.rotation = grapplingLockedPosition.transform.rotation;
			}
			return;
		}

		// If the ememy is supposed to attack player when they appear...
		if (autoAttackPlayer)
		{
			// If they don't currently have a target...
			if (targetActor == null)
			{
				// Get the player's controllable actor, and set the target to player
				if (gameManager.playerController != null)
				{
					targetActor = gameManager.playerController.GetComponent<AbstractionControllableActor>();
					behaviorMode = 2;
				}
			}
		}
		if (controller != null)
		{
			// During an attack (mode 3) or a stun, movement keeps its last direction instead of
			// following the target, so an attack lunges straight ahead.
			if (behaviorMode != 3 && !waitingForDamageStun)
			{
				if (targetActor != null)
				{
					if (targetActor.currentHealth == 0)
					{
						behaviorMode = 0;
					}
				
					TurnToFace();

					movement = transform.forward;
				}
			}
			if (!temporaryMovementLock)
			{
				PerformMovement();
			}
		}
		// Recoil is a second Move on top of PerformMovement, which sets its own speed to zero
		// while recoil lasts.
		if (recoilMomentum != Vector3.zero)
		{
			controller.Move(recoilMomentum * Time.deltaTime);
		}

	}

	/// <summary>
	/// Picks a speed from distance and health, sets the animator's Speed parameter (0 idle, 1 walk,
	/// 2 run), then moves the controller. Later checks override earlier ones, so stun, recoil,
	/// defeat and idle all give zero horizontal motion from this method.
	/// </summary>
	void PerformMovement()
	{
		// Check movement states
		if (slowsDownWhenInjured)
		{
			if (currentHealth > injuredHealth)
			{
				if (distanceToTarget < walkingDistance)
				{
					currentMoveSpeed = walkSpeed;
				}
				else
				{
					currentMoveSpeed = runSpeed;
				}
			}
			else
			{
				currentMoveSpeed = walkSpeed;
			}
		}
		else
		{
			if (distanceToTarget < walkingDistance)
			{
				currentMoveSpeed = walkSpeed;
			}
			else
			{
				currentMoveSpeed = runSpeed;
			}
		}
		if (targetActor == null)
		{
			behaviorMode = 0;
		}
		else if (targetActor.currentHealth == 0)
		{
			behaviorMode = 0;
		}
		
		if (behaviorMode != 3)
		{
			if (currentMoveSpeed > walkSpeed)
			{
				animator.SetInteger("Speed", 2);
			}
			else
			{
				animator.SetInteger("Speed", 1);
			}
			
			if (distanceToTarget < minimumDistance)
			{
				currentMoveSpeed = 0;
				movement = Vector3.zero;
			}
			
			// Prevent Jitter
			if (movement*runSpeed == Vector3.zero)
			{
				animator.SetInteger("Speed", 0);
			}
		}
		else
		{
			// The lunge runs at attackSpeed along the last direction until EndAttackAnimation sets
			// the cooldown flag; after that the enemy stands still until ResetAttack.
			if (waitingForAttackCooldown)
			{
				currentMoveSpeed = 0;
				movement = Vector3.zero;
			}
			else
			{
				currentMoveSpeed = attackSpeed;
				animator.SetInteger("Speed", 0);
			}
		}
		if (behaviorMode == 0)
		{
			animator.SetInteger("Speed", 0);
		}
		
		movement.y = 0;

		if (recoilMomentum != Vector3.zero)
		{
			currentMoveSpeed = 0;
			animator.SetInteger("Speed", 0);
		}

		if (waitingForDamageStun)
		{
			currentMoveSpeed = 0;
			animator.SetInteger("Speed", 0);
		}

		Vector3 calculatedMovement = movement*currentMoveSpeed;
		if (currentHealth <= 0 || behaviorMode == 0)
		{
			calculatedMovement = Vector3.zero;
		}
		// A constant downward push of 4 units per second keeps the controller moving toward the
		// ground even when horizontal motion is zero.
		calculatedMovement.y = -4;
		controller.Move(calculatedMovement * Time.deltaTime);
	}

	/// <summary>
	/// Hits after health reaches zero are ignored. A hit staggers when its force beats the armor,
	/// when its piercing meets the armor, or when more than maxStunBuildup hits have failed to
	/// stagger since the last stagger; otherwise it only adds build-up. Damage and knockback apply
	/// either way.
	/// </summary>
	public void AcceptDamage(int inDamage, int inArmorPiercing, float inStunTime, int inForce, Vector3 recoilDirection, int inSpecialBuildup)
	{
		if (currentHealth > 0)
		{
			if (inForce - armorLevel > 0 || inArmorPiercing >= armorLevel || stunBuildup > maxStunBuildup)
			{
					animator.SetTrigger("TakingDamage");
				// Force minus armor, floored at 1, so a piercing hit of force 1 against armor 3
				// still reports 1.
				animator.SetInteger("TakeDamagePower", Mathf.Max(1, inForce - armorLevel));
				float armorPiercingOvercome = 0;
				if (inArmorPiercing >= armorLevel)
				{
					armorPiercingOvercome = 0.5f;
				}
				waitingForDamageStun = true;
				CancelInvoke("ResetDamageStun");
				// Restarting the timer lets the newest hit's stun length win; overcoming armor
				// through piercing adds half a second.
				Invoke("ResetDamageStun", inStunTime + armorPiercingOvercome);
				stunBuildup = 0;
			}
			else
			{
				stunBuildup++;
			}
		
			currentHealth -= inDamage;

			if (audioGrowl.isPlaying)
			{
				audioGrowl.Stop();
			}
			if (audioAttack.isPlaying)
			{
				audioAttack.Stop();
			}
		
			// With a unit direction and knockbackInfluence 1, force 5 gives a speed of 50 for 0.1
			// s, about 5 units of push.
			float estimateForceInTime = inForce*0.02f;
			recoilMomentum = recoilDirection * (inForce * 10);
			recoilMomentum *= knockbackInfluence;

			recoilMomentum.y = 0f;
			CancelInvoke("EndRecoilMomentum");
			Invoke("EndRecoilMomentum", estimateForceInTime);
			
			if (currentHealth <= 0)
			{
				if (gameManager.gameMode == 1)
				{
					gameManager.EXModeEnemyKOCountCurrent++;
				}
				if (isNormalEnemy && gameManager.gameMode == 1)
				{
					gameManager.EXModeCurrentEnemyCount--;
				}
				EndSpecialAttackPrompt();
				// Defeat runs in two delays: PerformDeath after one second, then destruction
				// deathSequenceTime later.
				Invoke("PerformDeath", 1);
			}
			else
			{
				currentSpecialBuildUp += inSpecialBuildup;
				// Excess is discarded: with max 10 and hits of 4, totals go 4, 8, 12, the prompt
				// opens and the total returns to 0.
				if (currentSpecialBuildUp >= maxSpecialBuildup)
				{
					currentSpecialBuildUp = 0;
					EnableSpecialAttackPrompt(6);
				}
			}
		}
	}

    public void PerformDeath()
	{
		animator.SetBool("Defeated", true);
		EndSpecialAttackPrompt();
		if (hitBoxes.Length > 0)
		{
			for (int i = 0; i < hitBoxes.Length; i++)
			{
				hitBoxes[i].enabled = false;
			}
		}
		if (defeatEffect != null)
		{
			GameObject rainbowExplosion = Instantiate(defeatEffect);
			rainbowExplosion.transform.position = transform.position;
		}
		if (stopMusicOnDefeat)
		{
			gameManager.StopMusic();
		}
		Invoke("CompleteDeathSequence", deathSequenceTime);
	}

    /// <summary>
    /// In EX mode this rolls for loot and adds baseEXPGain, then destroys the enemy, unloads unused
    /// assets and forces a garbage collection on every defeat.
    /// </summary>
    void CompleteDeathSequence()
	{
		if (gameManager.gameMode == 1)
		{
			// Drop an item?
			AttemptDropLoot();
			// Give experience
			gameManager.EXModeGainedEXP += baseEXPGain;
		}
		Destroy(gameObject);
		
		Resources.UnloadUnusedAssets();
		
		System.GC.Collect();
	}

    /// <summary>
    /// Only an idle enemy without a target reacts: an activated sound zone on layer 19 hands over
    /// its actor as the target and switches the enemy to chasing.
    /// </summary>
    public void OnTriggerEnter(Collider collider)
    {
    	if (targetActor == null)
    	{
	    	if (behaviorMode == 0)
	    	{
	    		if (collider.gameObject.layer == 19) // 19 = SenseTracker
	    		{
	    			AbstractionSoundZone soundZone = collider.gameObject.GetComponent<AbstractionSoundZone>();
	    			if (soundZone != null)
		    		{
						if (soundZone.isActivated)
						{
							targetActor = soundZone.controllableActor;
							behaviorMode = 2;
						}
		    		}
	    		}
	    	}
    	}
    }

    /// <summary>
    /// Returning on zero health without rescheduling ends the loop. The charge branch relies on
    /// EndChargingSequence to reschedule, and the in-range branch hands over to InitiateAttack,
    /// which schedules ResetAttack instead; the other paths retry after attackAttemptRecycleTime.
    /// </summary>
    void AttemptPerformAttack()
	{
		if (currentHealth <= 0)
			return;

		if (grappleTrigger != null)
		{
			grappleTrigger.enabled = false;
		}
		if (behaviorMode != 3 && !waitingForAttackCooldown && !waitingForDamageStun && !isGrappling)
		{
			if (targetActor != null)
			{
				int rngRol = Mathf.RoundToInt(Random.Range(0, attackDieRollSize));
				// Play roar/grrr animation

				if (!audioGrowl.isPlaying)
				{
					audioGrowl.Play();
				}
				// Grappling not allowed? Just do a straight attack (1)
				if (!canGrapple)
				{
					rngRol = 1;
				}

				if (rngRol == 0)
				{
					isCharging = true;
					grappleTrigger.enabled = true;
					Invoke("EndChargingSequence", grappleTime);
				}
				else
				{
					if (targetActor.currentHealth == 0)
					{
						behaviorMode = 0;
						CancelInvoke("AttemptPerformAttack");
						Invoke("AttemptPerformAttack", attackAttemptRecycleTime);
						return;
					}
				
					// Check distance from target
					if (distanceToTarget < attackInitiationRange)
					{
						InitiateAttack();
						targetActor.SetIsFighting(4);
					}
					else
					{
						CancelInvoke("AttemptPerformAttack");
						Invoke("AttemptPerformAttack", attackAttemptRecycleTime);
					}
				}
			}
			else
			{
				CancelInvoke("AttemptPerformAttack");
				Invoke("AttemptPerformAttack", attackAttemptRecycleTime);
			}
		}
		else
		{
			CancelInvoke("AttemptPerformAttack");
			Invoke("AttemptPerformAttack", attackAttemptRecycleTime);
		}
	}

	/// <summary>
	/// Hitboxes go off, and the cooldown flag stops the attack-mode lunge in PerformMovement.
	/// </summary>
	void EndAttackAnimation()
	{
		waitingForAttackCooldown = true;
		if (hitBoxes.Length > 0)
		{
			for (int i = 0; i < hitBoxes.Length; i++)
			{
				hitBoxes[i].enabled = false;
			}
		}
	}

	void ResetDamageStun()
	{
		waitingForDamageStun = false;
	}

	void ResetAttack()
	{
		behaviorMode = 2;
		waitingForAttackCooldown = false;
		if (targetActor != null)
		{
			// Check distance from target
				if (distanceToTarget < attackInitiationRange)
				{
					CancelInvoke("AttemptPerformAttack");
					Invoke("AttemptPerformAttack", attackAttemptRecycleTime);
				}
				else
				{
					CancelInvoke("AttemptPerformAttack");
					Invoke("AttemptPerformAttack", attackAttemptRecycleTime);
				}
		}
		else
		{
			CancelInvoke("AttemptPerformAttack");
			Invoke("AttemptPerformAttack", attackAttemptRecycleTime);
		}
	}

	/// <summary>
	/// With canAttack set and the defaults, the lunge and hitboxes last 1.5 s. The enemy then waits
	/// in mode 3 until ResetAttack at 2 + 1.5 + 5 = 8.5 s, and the next attempt comes 2 s later.
	/// Cancelling AttemptPerformAttack keeps the loop from firing mid-attack.
	/// </summary>
	void InitiateAttack()
	{
		behaviorMode = 3;
		waitingForAttackCooldown = false;
		if (canAttack)
		{
			if (audioGrowl.isPlaying)
			{
				audioGrowl.Stop();
			}
			if (audioAttack.isPlaying)
			{
				audioAttack.Stop();
			}
			audioAttack.Play();
			// Play an attack animation
			animator.SetTrigger("Attacking");

			animator.SetInteger("AttackID", 0);
			if (hitBoxes.Length > 0)
			{
				for (int i = 0; i < hitBoxes.Length; i++)
				{
					hitBoxes[i].enabled = true;
				}
			}
			Invoke("EndAttackAnimation", attackDurationTime);
		}
		CancelInvoke("AttemptPerformAttack");
		Invoke("ResetAttack", attackAttemptRecycleTime + attackDurationTime + attackCooldownTime);
		
	}

	/// <summary>
	/// Yaw-only turn, skipped during attacks and after defeat. Gaps of 4 degrees or less are left
	/// alone, and Lerp by turnSpeed × deltaTime closes a fraction of the remaining gap each frame.
	/// </summary>
	void TurnToFace()
	{
		if (behaviorMode != 3 && currentHealth > 0)
		{
			Vector3 toTarget = (targetActor.transform.position - transform.position);
			float difference = Vector3.Angle(toTarget, transform.forward);
			if (difference > 4)
			{
				// Don't rotate horizontal direction
    			bufferedRotationTarget = targetActor.transform.position;
    			bufferedRotationTarget.y = transform.position.y;
    			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(bufferedRotationTarget - transform.position), turnSpeed * Time.deltaTime);
			}
		}
	}
	
	public void EndRecoilMomentum()
	{
		recoilMomentum = Vector3.zero;
	}
	
	/// <summary>
	/// mainCamera is cleared first, so each call fetches the player's current primary camera for
	/// ProcessSpecialAttackPromptAngle; calling again while open restarts the displayTime
	/// countdown.
	/// </summary>
	public void EnableSpecialAttackPrompt(float displayTime)
	{
		mainCamera = null;
		if (!mainCamera)
		{
			mainCamera = gameManager.playerActor.playerBehaviour.cameraBehaviour.primaryCamera;
		}
		if (specialAttackTrigger != null)
		{
			specialAttackTrigger.enabled = true;
		}
		if (specialAttackPrompt != null)
		{
			specialAttackPrompt.gameObject.SetActive(true);
		}
		CancelInvoke("EndSpecialAttackPrompt");
		Invoke("EndSpecialAttackPrompt", displayTime);
	}

    void EndSpecialAttackPrompt()
	{
		if (specialAttackTrigger != null)
		{
			specialAttackTrigger.enabled = false;
		}
		if (specialAttackPrompt != null)
		{
			specialAttackPrompt.gameObject.SetActive(false);
		}
	}

	void EndChargingSequence()
	{
		isCharging = false;
		grappleTrigger.enabled = false;
		CancelInvoke("AttemptPerformAttack");
		Invoke("AttemptPerformAttack", attackAttemptRecycleTime);
	}

	public void StartGrappling(GameObject grapplePosition)
	{
		isGrappling = true;
		grapplingLockedPosition = grapplePosition;
		animator.SetBool("Grappling", true);
		if (!audioGrowl.isPlaying)
		{
			audioGrowl.Play();
		}
		audioGrowl.loop = true;
	}

	/// <summary>
	/// Restores chasing but freezes movement for 2 s and delays the next attempt to
	/// attackAttemptRecycleTime + 1, which is 3 s by default. The player's grapple is broken from
	/// this side only while allowGrappleInput is set.
	/// </summary>
	public void EndGrappling()
	{
		isGrappling = false;
		grapplingLockedPosition = null;
		animator.SetBool("Grappling", false);

		behaviorMode = 2;
		temporaryMovementLock = true;

		if (audioGrowl.isPlaying)
		{
			audioGrowl.Stop();
		}
		audioGrowl.loop = false;
		
		if (targetActor != null)
		{
			if (targetActor.playerBehaviour.allowGrappleInput)
			{
				targetActor.playerBehaviour.BreakGrapplingExternally();
			}
		}

		CancelInvoke("ReleaseTemporaryMovementLock");
		Invoke("ReleaseTemporaryMovementLock", 2);

		CancelInvoke("AttemptPerformAttack");
		Invoke("AttemptPerformAttack", attackAttemptRecycleTime + 1);
	}

	public void ReleaseTemporaryMovementLock()
	{
		temporaryMovementLock = false;
	}

	/// <summary>
	/// Rescheduling first keeps the loop alive on every path; the result is squared, so a target 3
	/// units away stores 9.
	/// </summary>
	public void CheckDistanceToTarget()
	{
		Invoke("CheckDistanceToTarget", 1 + Random.Range(0.1f, 0.6f));
		if (targetActor != null)
		{
			distanceToTarget = (transform.position - targetActor.transform.position).sqrMagnitude;
		}
		else
		{
			distanceToTarget = 999;
		}
	}


	void ProcessSpecialAttackPromptAngle()
	{
		// Keep the prompt facing the camera
		if (specialAttackPrompt != null && specialAttackPrompt.activeInHierarchy)
		{
			if (specialAttackTrigger != null && !specialAttackTrigger.enabled)
			{
				specialAttackPrompt.SetActive(false);
			}

			if (mainCamera != null)
			{
				specialAttackPrompt.gameObject.transform.rotation = mainCamera.transform.rotation;
			}
		}
	}

	/// <summary>
	/// Each roll is rounded to a whole number from 0 to 100. With itemDropRate 0.8, rolls up to 80
	/// drop something; with itemDropRateItem 0.5, a second roll up to 50 drops money worth
	/// baseMoneyGain, and any higher roll drops a random lootItems entry. The drop appears 0.7
	/// units above the enemy.
	/// </summary>
	public void AttemptDropLoot()
	{
		// Item drop?
		int rngRol = Mathf.RoundToInt(Random.Range(0f, 100f));
		if (rngRol <= (itemDropRate*100))
		{
			// Individual item drop?
			rngRol = Mathf.RoundToInt(Random.Range(0f, 100f));
			if (rngRol <= (itemDropRateItem*100))
			{
				GameObject money = Instantiate(Resources.Load("PropPrefabs/eventMoneyPickup")) as GameObject;
				money.transform.position = transform.position + new Vector3(0f, 0.7f, 0f);
				money.transform.rotation = transform.rotation;

				AbstractionEventCore money_eventCore = money.GetComponent<AbstractionEventCore>();
				if (money_eventCore != null)
				{
					// Setting the amount right after Instantiate still reaches the prompt title,
					// because Unity runs the pickup's Start, which calls RefreshItemPickupText,
					// later.
					money_eventCore.pickupCurrency = baseMoneyGain;
				}
			}
			else
			{
				if (lootItems.Length > 0)
				{
					rngRol = Mathf.RoundToInt(Random.Range(0, lootItems.Length));
					GameObject lootPickup = Instantiate(lootItems[rngRol]);
					lootPickup.transform.position = transform.position + new Vector3(0f, 0.7f, 0f);
					lootPickup.transform.rotation = transform.rotation;
				}
			}
		}
	}

	void ManageMovementSound()
	{
	}
}
