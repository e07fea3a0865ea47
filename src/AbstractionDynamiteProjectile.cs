/*
 * Moves a projectile through a CharacterController each frame and damages enemies whose trigger it
 * enters. Explosive projectiles detonate two seconds after Start, open an explosion collider
 * briefly, then remove themselves. Non-explosive ones may shut their hitbox and vanish after first
 * landing. Hits take damage values from itemData, raise them by boostedPower when it is set, and
 * point the enemy at owner.
 */
using UnityEngine;

public class AbstractionDynamiteProjectile : MonoBehaviour {
	private AbstractionGameManager gameManager;
	public DatabaseAbstractionInventoryItem itemData;
	//Projectile behavior
	public bool followLaserSight;
	public bool isExplosive = true;
	public bool stopMovementOnWall;
	public float lifeSpan = 5;
	public float movementSpeed = 2;
	public float verticalSpeed = 3;
	public float maxGravity = -10;
	//Components
	public CharacterController controller;
	public GameObject graphics;
	private Vector3 movement;
	public float explosionTime;
	[Header("EFFECT")]
	public SphereCollider explosionCollider;
	public Collider baseCollider;
	public AudioSource audioSource;
	public ParticleSystem explosionEffect;
	public AbstractionControllableActor owner;
	public bool isTrap;
	private bool hasTouchedGround;
	public bool disableHitboxOnGround;
	public bool stopMovementOnGround;
	public bool allowRotation;
	public Vector3 rotationSpeed;
	private GameObject alreadyHitenemy;
	public int boostedPower;
	private bool forceTotalMovementStop;
	public int levelPower;
	public int levelStun;
	public int levelPierce;
	public int levelKnockback;
	public bool destroyProjectileOnContact;

	// Use this for initialization
	void Start () {
		gameManager = AbstractionGameManager.Instance;
		if(isExplosive){
			// Detonation comes a fixed 2 seconds after Start.
			Invoke ("Detonate", 2);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(allowRotation){
			graphics.transform.Rotate(rotationSpeed*Time.deltaTime);
		}
		if(!isExplosive){
			// hasTouchedGround makes the grounded check fire once, so the sound and the destroy
			// timer do not repeat.
			if (!hasTouchedGround) {
				if (controller.isGrounded) {
					hasTouchedGround = true;
					if(disableHitboxOnGround){
						if (baseCollider != null) {
							baseCollider.enabled = false;
						}
						if (audioSource != null) {
							audioSource.Play ();
						}
						allowRotation = false;
						Invoke ("DestroySelf", 1f);
					}
				}
			}
		}
		if (forceTotalMovementStop) {
			movement = Vector3.zero;
		} else {
			// Horizontal speed is forward times movementSpeed. With followLaserSight the vertical
			// part is scaled too, so the path stays straight. Otherwise verticalSpeed drops by 7
			// per second to make an arc: 3 falls to -4 after one second, and it stops dropping
			// near maxGravity.
			movement = transform.forward;
			movement.x *= movementSpeed;
			movement.z *= movementSpeed;
			if(followLaserSight){
				movement.y *= movementSpeed;
			} else {
				movement += transform.up * verticalSpeed;
				if(verticalSpeed>maxGravity){
					verticalSpeed -= 7*Time.deltaTime;
				}
			}
			if(stopMovementOnGround){
				if(controller.isGrounded){
					movement.x = 0;
					movement.z = 0;
				}
			}
		}
		// Scaling by deltaTime makes the speeds per second rather than per frame.
		controller.Move(movement*Time.deltaTime);
	}

	public void Detonate(){
		if(explosionCollider!=null){
			explosionCollider.enabled = true;
		}
		if(audioSource!=null){
			audioSource.Play();
		}
		if(explosionEffect!=null){
			explosionEffect.Play();
		}
		// The explosion hits only during the 0.3 second window. The graphics go now, while sound
		// and particles keep running until the object is destroyed at 1.5 seconds.
		Invoke ("StopCollider", .3f);
		Invoke ("DestroySelf", 1.5f);
		Destroy (graphics);
		allowRotation = false;
	}

	private void StopCollider(){
		if (explosionCollider != null) {
			explosionCollider.enabled = false;
		}
		if (baseCollider != null) {
			baseCollider.enabled = false;
		}
	}

	private void DestroySelf(){
		Destroy (gameObject);
	}

	public void OnTriggerEnter (Collider collider){
		if (collider.gameObject.tag == "Enemy"){
			PerformEnemyHit(collider, 0);
		}
	}

	public void ExpandHitBox(){
		if (baseCollider == null) {
			return;
		}
		// Each call doubles the scale again, so two calls give four times the original size.
		Vector3 newScale = baseCollider.transform.localScale;
		newScale *= 2;
		baseCollider.transform.localScale = newScale;
	}

	private void PerformEnemyHit(Collider collider, int hitType){
		// Only the last enemy hit is remembered, so repeat contact with the same enemy is skipped
		// until a different one is hit.
		if(collider.transform.root.gameObject == alreadyHitenemy){return;}
		AbstractionEnemy enemy = collider.transform.root.gameObject.GetComponentInParent<AbstractionEnemy>();
		if(enemy!=null){
			if (enemy.currentHealth > 0) {
				alreadyHitenemy = enemy.gameObject;
				Vector3 normalDirection;
				if (hitType == 0) {
					normalDirection = (enemy.gameObject.transform.position - transform.position).normalized;
					// hitType 0, the only value OnTriggerEnter passes, halves the push direction
					// to length 0.5.
					normalDirection *= 0.5f;
				} else {
					normalDirection = (enemy.gameObject.transform.position - transform.position).normalized;
				}
				if (itemData != null) {
					if (boostedPower == 0) {
						enemy.AcceptDamage (itemData.weaponPower, itemData.weaponPiercing, itemData.weaponStunTime, itemData.weaponKnockBackForce, normalDirection, itemData.weaponSpecialBuildup);
					} else {
						// A boosted hit adds boostedPower to power (10 plus 5 gives 15), adds 2 to
						// piercing and stun, and doubles knockback.
						enemy.AcceptDamage (itemData.weaponPower + boostedPower, itemData.weaponPiercing + 2, itemData.weaponStunTime + 2f, itemData.weaponKnockBackForce * 2, normalDirection, itemData.weaponSpecialBuildup);
					}
				}
				// An enemy with no target, or in mode 0 or 1, switches to mode 2 against owner;
				// other enemies keep their current target.
				if (enemy.targetActor == null || enemy.behaviorMode == 0 || enemy.behaviorMode == 1) {
					enemy.targetActor = owner;
					enemy.behaviorMode = 2;
				}
				if (gameManager.effectsPool != null) {
					gameManager.PlayEffect(collider.ClosestPoint(enemy.transform.position), new Quaternion(0, 0, 0, 0), 0);
				}
				PlayHitSound ();
				if(destroyProjectileOnContact){
					StopCollider ();
					Invoke ("DestroySelf", .75f);
					Destroy(graphics);
					allowRotation = false;
				}
			}
		}
	}

	public void PlayHitSound(){
	}
}
