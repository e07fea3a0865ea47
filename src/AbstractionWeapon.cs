/*
 * Runs a held weapon for a controllable actor. Melee hits come from a child trigger collider, gun
 * hits from the laser sight's last raycast, and thrown items from an instantiated prefab, while
 * ammunition is taken from the owner's inventory slot. Melee and gun hits both go through
 * PerformEnemyHit, which applies damage from itemData, pulls the enemy's aggro onto the owner, and
 * plays effects and sound. The shared alreadyHitenemy field stops one swing from damaging the same
 * enemy twice, and the hit box methods reset it. Start must run before hits so that hitBox and the
 * hit box timings are in place.
 */
using UnityEngine;

public class AbstractionWeapon : MonoBehaviour
{
    public enum WeaponType
    {
        Projectile,
        Melee,
        Throw
    }

    public bool isSpecialAttack;
    public bool isStreamProjectile;
    public ParticleSystem firingEffect;
    public Transform projectileSpawnPoint;
    public DatabaseAbstractionInventoryItem itemData;
    public AbstractionWeapon.WeaponType weaponType;
    public int damageAnimation;
    public ParticleSystem idleEffect;
    public Renderer[] renderers;
    /// <summary>
    /// First Collider found among the children in Start; it stays disabled except between
    /// EnableAttackHitBox and DisableAttackHitBox.
    /// </summary>
    private Collider hitBox;
    [HideInInspector]
    public float startHitBoxDelay;
    [HideInInspector]
    public float hitBoxLifespan;
    public int weaponLevel;
    public AbstractionControllableActor owner;
    private PlayerBehaviour playerBehaviour;
    private AbstractionGameManager gameManager;
    /// <summary>
    /// Root object of the last enemy damaged, so a hit box that stays overlapping does not deal
    /// damage again until the field is cleared.
    /// </summary>
    private GameObject alreadyHitenemy;
    public AudioSource audioSourceUse;
    public AudioSource audioSourceHit;
    public AudioSource audioSourceEmpty;
    public AudioSource audioSourceReload;
    public float weaponSoundDelayTime = 0.3f;
    /// <summary>
    /// Starts true so that Start's SetLaserVisiblity(false) passes the change check and really
    /// hides the laser.
    /// </summary>
    private bool laserEnabled = true;
    public bool hideLaserRenderers;
    public Renderer[] laserRenderers;
    public manager_laser managerLaser;
    public LaserSight laserSight;
    public perFrameRaycast raycaster;
    public int slotInInventory;
    public Camera scopeCamera;
    public UnityEngine.UI.Image scopeOverlay;
    public Canvas canvasOverlay;
    /// <summary>
    /// Any nonzero value switches PerformEnemyHit to the boosted damage formula.
    /// </summary>
    public int boostedPower;

    void Start()
    {
        this.laserEnabled = true;
        this.gameManager = AbstractionGameManager.Instance;
        // An empty inspector array falls back to every Renderer under this object.
        if (this.renderers.Length == 0)
        {
            this.renderers = base.GetComponentsInChildren<Renderer>();
        }
        this.hitBox = base.GetComponentInChildren<Collider>();
        if (this.hitBox != null)
        {
            this.hitBox.enabled = false;
        }
        if (this.itemData != null)
        {
            this.startHitBoxDelay = this.itemData.startHitBoxDelay;
            this.hitBoxLifespan = this.itemData.hitBoxLifespan;
        }
        this.SetLaserVisiblity(false);
    }

    void Update()
    {
        // The weapon is forced back to its mount's origin and rotation every frame. The overlay
        // canvas follows the scope camera's enabled state, so scopeCamera must be assigned
        // whenever canvasOverlay is.
        if (base.transform.localPosition != Vector3.zero)
        {
            base.transform.localPosition = Vector3.zero;
        }
        if (base.transform.localEulerAngles != Vector3.zero)
        {
            base.transform.localEulerAngles = Vector3.zero;
        }
        if (this.canvasOverlay != null)
        {
            this.canvasOverlay.enabled = scopeCamera.enabled;
        }
    }

    /// <summary>
    /// Only the first renderer is compared with the requested state; if it already matches, no
    /// renderer is touched. The else branch fetches the renderers if the array is null, then
    /// repeats the same check.
    /// </summary>
    public void SetWeaponVisibility(bool inVisibility)
    {
        if (this.renderers != null && this.renderers.Length > 0 && this.renderers[0].enabled != inVisibility)
        {
            for (int i = 0; i < this.renderers.Length; i++)
            {
                this.renderers[i].enabled = inVisibility;
            }
        }
        else
        {
            if (this.renderers == null)
            {
                this.renderers = base.GetComponentsInChildren<Renderer>();
            }
            if (this.renderers != null && this.renderers.Length > 0 && this.renderers[0].enabled != inVisibility)
            {
                for (int i = 0; i < this.renderers.Length; i++)
                {
                    this.renderers[i].enabled = inVisibility;
                }
            }
        }
    }

    public void ShowWeapon()
    {

    }

    /// <summary>
    /// Clearing alreadyHitenemy here and on disable lets each new swing hit an enemy that the
    /// previous swing already hit.
    /// </summary>
    public void EnableAttackHitBox()
    {
        if (this.hitBox != null)
        {
            this.hitBox.enabled = true;
        }
        this.alreadyHitenemy = null;
    }

    public void DisableAttackHitBox()
    {
        if (this.hitBox != null)
        {
            this.hitBox.enabled = false;
        }
        this.alreadyHitenemy = null;
    }
    /// <summary>
    /// Melee path: hitType 0 gives half-length knockback, and the item's flag decides whether the
    /// enemy gets the special attack prompt.
    /// </summary>
    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Enemy")
        {
            if (itemData.triggersSpecialAttackPromptOnEnemy)
            {
                PerformEnemyHit(collider, 0, true);
            }
            else
            {
                PerformEnemyHit(collider, 0, false);
            }
        }
    }

    /// <summary>
    /// The doubling adds up over calls: a scale of 1 becomes 2, then 4.
    /// </summary>
    public void ExpandHitBox()
    {
        Vector3 newScale = this.hitBox.transform.localScale;
        newScale *= 2.0f;
        this.hitBox.transform.localScale = newScale;
    }

    /// <summary>
    /// Knockback points from the weapon's parent toward the enemy. The hit counts only against a
    /// live enemy (health above 0), and the enemy is recorded at once so that overlapping triggers
    /// in the same swing are ignored.
    /// </summary>
    private void PerformEnemyHit(Collider collider, int hitType, bool triggerSpecialAttackPrompt)
    {
        if (this.alreadyHitenemy != null && collider.transform.root.gameObject == this.alreadyHitenemy)
        {
            return;
        }
        // GetComponentInParent on a root object can only find the component on that root, so
        // enemies must carry AbstractionEnemy on their root, which also makes enemy.gameObject
        // equal to the root compared above.
        AbstractionEnemy enemy = collider.transform.root.gameObject.GetComponentInParent<AbstractionEnemy>();
        if (enemy != null && enemy.currentHealth > 0)
        {
            this.alreadyHitenemy = enemy.gameObject;
            Vector3 knockbackDirection;
            // A unit direction scaled by 0.5 halves the knockback vector for melee; raycast hits
            // (hitType 1) keep the full length.
            if (hitType == 0)
            {
                knockbackDirection = (enemy.gameObject.transform.position - base.transform.parent.transform.position).normalized;
                knockbackDirection *= 0.5f;
            }
            else
            {
                knockbackDirection = (enemy.gameObject.transform.position - base.transform.parent.transform.position).normalized;
            }
            float extraStunTime = 0f;
            if (triggerSpecialAttackPrompt)
            {
                extraStunTime = 4f;
            }
            // Boosted example: with weaponPower 10 and boostedPower 5, the hit deals 15 power,
            // piercing rises by 2, stun rises by 2 seconds on top of any prompt time, and
            // knockback force doubles.
            if (boostedPower == 0)
            {
                enemy.AcceptDamage(this.itemData.weaponPower, this.itemData.weaponPiercing, this.itemData.weaponStunTime + extraStunTime, this.itemData.weaponKnockBackForce, knockbackDirection, itemData.weaponSpecialBuildup);
            }
            else { enemy.AcceptDamage(this.itemData.weaponPower + boostedPower, this.itemData.weaponPiercing + 2, this.itemData.weaponStunTime + 2 + extraStunTime, this.itemData.weaponKnockBackForce * 2, knockbackDirection, itemData.weaponSpecialBuildup); }
            // A KO by a special attack is counted only in game mode 1, and only when this hit
            // brought health to exactly 0.
            if (enemy.currentHealth == 0 && this.isSpecialAttack && this.gameManager.gameMode == 1)
            {
                this.gameManager.EXModeKOsBySpecialAttackCurrent++;
            }
            // An idle enemy (no target, or behaviorMode 0 or 1) is given the owner as target and
            // switched to mode 2; enemies already in another mode keep their target.
            if (enemy.targetActor == null || enemy.behaviorMode == 0 || enemy.behaviorMode == 1)
            {
                enemy.targetActor = this.owner;
                enemy.behaviorMode = 2;
            }
            if (gameManager.effectsPool != null)
            {
                // The effect spawns at the point on the struck collider nearest the enemy's
                // position.
                gameManager.PlayEffect(collider.ClosestPoint(enemy.transform.position), new Quaternion(0, 0, 0, 0), damageAnimation);
            }
            PlayHitSound();
            if (triggerSpecialAttackPrompt)
            {
                enemy.EnableSpecialAttackPrompt(4f);
            }
        }
    }

    public void PlaySoundEffectUse()
    {
        // Invoke calls by method name, so renaming PlayUseSound would quietly stop this sound.
        base.Invoke("PlayUseSound", this.weaponSoundDelayTime);
    }

    private void PlayUseSound()
    {
        if (this.audioSourceUse != null)
        {
            this.audioSourceUse.Play();
        }
    }

    private void PlayHitSound()
    {
        if (this.audioSourceHit != null)
        {
            this.audioSourceHit.Play();
        }
    }

    /// <summary>
    /// The change check skips work when the state already matches. With hideLaserRenderers set, the
    /// renderers are forced off whatever is requested and the laser helper components are left
    /// alone, but laserEnabled still records the request.
    /// </summary>
    public void SetLaserVisiblity(bool inVisibility)
    {
        if (this.hideLaserRenderers)
        {
            if (this.laserRenderers.Length > 0 && this.laserEnabled != inVisibility)
            {
                for (int i = 0; i < this.laserRenderers.Length; i++)
                {
                    this.laserRenderers[i].enabled = false;
                }
                this.laserEnabled = inVisibility;
            }
            return;
        }
        if (this.laserRenderers.Length > 0 && this.laserEnabled != inVisibility)
        {
            for (int i = 0; i < this.laserRenderers.Length; i++)
            {
                this.laserRenderers[i].enabled = inVisibility;
            }
            if (this.managerLaser != null)
            {
                this.managerLaser.enabled = inVisibility;
            }
            if (this.laserSight != null)
            {
                this.laserSight.enabled = inVisibility;
            }
            if (this.raycaster != null)
            {
                this.raycaster.enabled = inVisibility;
            }
            this.laserEnabled = inVisibility;
        }
    }

    /// <summary>
    /// The laser sight's stored hitInfo stands in for a new raycast. Clearing alreadyHitenemy lets
    /// every shot damage the same enemy. An object whose name contains "specialHitBox" triggers the
    /// prompt and is destroyed after the hit.
    /// </summary>
    public void PerformRaycastHit()
    {
        if (this.laserSight != null && this.laserSight.hitInfo.transform != null && this.laserSight.hitInfo.transform.gameObject.tag == "Enemy")
        {
            this.alreadyHitenemy = null;
            bool isSpecialHitBox = this.laserSight.hitInfo.transform.gameObject.name.Contains("specialHitBox");
            this.PerformEnemyHit(this.laserSight.hitInfo.collider, 1, isSpecialHitBox);
            if(isSpecialHitBox)
            {
                Destroy(this.laserSight.hitInfo.transform.gameObject);
            }
        }
    }

    /// <summary>
    /// Without a spawn point, the projectile starts at the weapon and faces the way the owner's
    /// primary camera faces. With one, it is parented to the spawn point, zeroed there and then
    /// unparented, so it takes the spawn point's world pose without following it.
    /// </summary>
    public void PerformThrowWeapon()
    {
        if (this.itemData == null || this.itemData.projectileAttackPrefab == null)
        {
            return;
        }
        GameObject projectile = UnityEngine.Object.Instantiate<GameObject>(this.itemData.projectileAttackPrefab);
        AbstractionDynamiteProjectile dynamiteProjectile = projectile.GetComponent<AbstractionDynamiteProjectile>();
        if (dynamiteProjectile != null)
        {
            dynamiteProjectile.owner = owner;
        }
        if (projectile != null)
        {
            if (this.projectileSpawnPoint == null)
            {
                projectile.transform.position = base.transform.position;
                projectile.transform.rotation = this.owner.playerBehaviour.cameraBehaviour.primaryCamera.transform.rotation;
            }
            else
            {
                projectile.transform.parent = this.projectileSpawnPoint.transform;
                projectile.transform.localPosition = Vector3.zero;
                projectile.transform.localRotation = new Quaternion(0, 0, 0, 0);
                projectile.transform.parent = null;
            }
        }
    }

    public void PerformLaunchProjectile()
    {

    }

    /// <summary>
    /// Ammo is the owner's quantity for slotInInventory, and fire rate comes from the level stored
    /// in itemInInventoryLevel3 for that slot. Animation types 7 to 9 throw the item after a delay,
    /// type 10 opens a short stream hit box, and any other type fires a raycast hit and applies
    /// recoil. The effect, ammo decrement and UI refresh happen for every type.
    /// </summary>
    public void AttemptShootWeapon()
    {
        if (owner.itemInInventoryQuantity[slotInInventory] > 0)
        {
            if (this.audioSourceUse != null)
            {
                this.audioSourceUse.Play();
            }
            if (this.owner != null && this.owner.playerBehaviour != null)
            {
                this.owner.playerBehaviour.PerformGunAttack(0, this.itemData.GetCalculatedRecycleTime(this.owner.itemInInventoryLevel3[this.slotInInventory]));
                this.gameManager.shotsFired++;
                if (this.itemData.itemAnimationType == 7)
                {
                    base.Invoke("PerformThrowWeapon", 0.45f);
                }
                else if (this.itemData.itemAnimationType == 8)
                {
                    base.Invoke("PerformThrowWeapon", 0.1f);
                }
                else if (this.itemData.itemAnimationType == 9)
                {
                    base.Invoke("PerformThrowWeapon", 0.1f);
                }
                else if (this.itemData.itemAnimationType == 10)
                {
                    // Disabling first clears alreadyHitenemy and shuts any open hit box before the
                    // new window is scheduled.
                    this.DisableAttackHitBox();
                    this.TriggerStreamHitbox();
                }
                else
                {
                    this.PerformRaycastHit();
                    this.owner.playerBehaviour.cameraBehaviour.ApplyVerticalRecoil(this.itemData.weaponRecoil);
                }
            }
            if (this.firingEffect != null)
            {
                this.firingEffect.Play();
            }
            owner.itemInInventoryQuantity[slotInInventory]--;
            owner.uiBottom.RefreshInventoryDisplayData();
        }
        else
        {
            // Empty weapon: the gun is locked and released 0.3 s later. Cancelling first keeps a
            // single pending release, so repeated empty pulls push the release back to 0.3 s after
            // the last one.
            owner.playerBehaviour.gunLock = true;
            owner.playerBehaviour.CancelInvoke("ReleaseGunLock");
            owner.playerBehaviour.Invoke("ReleaseGunLock", 0.3f);
            if (audioSourceEmpty != null) { audioSourceEmpty.Play(); }
        }
    }

    /// <summary>
    /// Opens the hit box startHitBoxDelay after the call and closes it 0.12 s after that; with the
    /// asset default of 0.5, it is active from 0.5 s to 0.62 s.
    /// </summary>
    public void TriggerStreamHitbox()
    {
        base.Invoke("EnableAttackHitBox", this.startHitBoxDelay);
        base.Invoke("DisableAttackHitBox", this.startHitBoxDelay + 0.12f);
    }
}
