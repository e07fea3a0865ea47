/*
 * Hands the primary character's camera to a cinematic camera while the character is inside this
 * trigger. On entry, any other zone the actor has active is closed and the CameraBehaviour is
 * locked onto cinematicCamera. A cooldown begins at that point. On exit, PerformExitArea runs at
 * once, or waits out whatever cooldown is left, then unlocks the camera and enables the linked
 * zones. The actor's currentCameraOverrideZone is the shared state that makes sure only one zone
 * owns the camera at a time.
 */
using UnityEngine;

public class CameraOverrideZone : MonoBehaviour {

    /// <summary>
    /// Colliders that are enabled when the character leaves this zone, which lets one zone arm the
    /// next.
    /// </summary>
    public Collider activateOtherZoneOnContact;
    public Collider activateOtherZoneOnContact2;
    public bool deactivateSelfOnExit = false;
    private PlayerBehaviour playerBehaviour;
    private AbstractionControllableActor controllableActor;
    private CameraBehaviour cameraBehaviour;
    private Camera playerCamera;
    public Camera cinematicCamera;
    /// <summary>
    /// The player object that triggered the zone; only that same object's exit counts.
    /// </summary>
    private GameObject activatorObject;
    private bool overrideIsActive;
    public bool lookAtPlayerPosition;
    public Vector3 offsetFollowPosition = new Vector3(0, 1.5f, 0);
    public float cooldownTime = 2.0f;
    public bool useSmoothReturn;
    public bool onlyActivateOnce;
    private bool coolDown;
    private float cooldownResetTimeOffset;
    /// <summary>
    /// Set on first entry when onlyActivateOnce is true; after that, every later entry is ignored.
    /// </summary>
    private bool preventInteraction;
    private Collider ownCollider;
    
    void Start () {

        // The cinematic camera is never enabled here; it is handed to CameraBehaviour as
        // cloneCameraTarget instead.
        cinematicCamera.enabled = false;
        if(ownCollider == null)
        {
            ownCollider = this.GetComponent<Collider>();
        }
    }

    void LateUpdate()
    {
        if (overrideIsActive && lookAtPlayerPosition && controllableActor != null)
        {
            cinematicCamera.transform.LookAt(controllableActor.transform.position + offsetFollowPosition);
        }
        // Tracks time since entry, up to the cooldown time, so an exit during cooldown waits only
        // for the remaining cooldown.
        if(coolDown && cooldownResetTimeOffset < cooldownTime)
        {
            cooldownResetTimeOffset += Time.deltaTime;
        }
    }

    public void OnTriggerEnter(Collider collision)
    {

        if (cinematicCamera == null)
        {
            return;
        }
        
        if (preventInteraction)
        {
            return;
        }
        if (collision.gameObject.tag == "Player")
        {
            controllableActor = collision.gameObject.GetComponent<AbstractionControllableActor>();
            if (controllableActor != null)
            {
                
                if (controllableActor.isPrimaryCharacter)
                {
                    activatorObject = collision.gameObject;
                    playerBehaviour = collision.gameObject.GetComponent<PlayerBehaviour>();
                    cameraBehaviour = collision.gameObject.GetComponent<CameraBehaviour>();
                    // Re-entering restarts the cooldown and cancels any delayed exit that is still
                    // pending, so a quick step out and back in keeps the override.
                    coolDown = true;
                    Invoke("EndCooldown", cooldownTime);
                    cooldownResetTimeOffset = 0;
                    CancelInvoke("PerformExitArea");
                    if (onlyActivateOnce)
                    {
                        preventInteraction = true;
                    }
                    if (cameraBehaviour != null)
                    {
                        playerCamera = cameraBehaviour.primaryCamera;
                    }
                    // The other zone's CloseExternally only clears its own state, leaving the
                    // camera lock for this zone to take over.
                    if (controllableActor.currentCameraOverrideZone != null && controllableActor.currentCameraOverrideZone != this)
                    {
                        controllableActor.currentCameraOverrideZone.CloseExternally();
                        controllableActor.currentCameraOverrideZone = null;
                    }
                    // Copies the cinematic camera's yaw into camAngleX and its pitch into
                    // camAngleZ.
                    cameraBehaviour.camAngleX = cinematicCamera.transform.eulerAngles.y;
                    cameraBehaviour.camAngleZ = cinematicCamera.transform.eulerAngles.x;
                    if (playerCamera != null)
                    {
                        CameraBehaviour camBehavior = controllableActor.gameObject.GetComponent<CameraBehaviour>();
                        camBehavior.cameraLocked = true;
                        camBehavior.cloneCameraTarget = cinematicCamera;
                    }
                    controllableActor.currentCameraOverrideZone = this;
                    overrideIsActive = true;
                }
            }
        }
    }

    public void OnTriggerExit(Collider collision)
    {
        if (cinematicCamera == null)
        {
            return;
        }
        if (collision.gameObject.tag == "Player")
        {
            if (activatorObject != null)
            {
                if (activatorObject == collision.gameObject)
                {
                    // Example: with cooldownTime 2 and an exit 0.5 s after entry, PerformExitArea
                    // runs 1.5 s later.
                    if (coolDown)
                    {
                        Invoke("PerformExitArea", (cooldownTime - cooldownResetTimeOffset));
                    }
                    else
                    {
                        PerformExitArea();
                    }
                }
            }
        }
    }

    private void EndCooldown()
    {
        coolDown = false;
    }

    /// <summary>
    /// The camera is unlocked only if this zone still owns the actor; if another zone took over in
    /// between, its lock stays in place.
    /// </summary>
    private void PerformExitArea()
    {
        overrideIsActive = false;
        if (controllableActor != null)
        {
            if (controllableActor.isPrimaryCharacter)
            {
                if (activateOtherZoneOnContact != null)
                {
                    activateOtherZoneOnContact.enabled = true;
                }
                if (activateOtherZoneOnContact2 != null)
                {
                    activateOtherZoneOnContact2.enabled = true;
                }
                if (this.deactivateSelfOnExit)
                {
                    this.ownCollider.enabled = false;
                }
                if (controllableActor.currentCameraOverrideZone != null && controllableActor.currentCameraOverrideZone == this)
                {
                    if (playerCamera != null)
                    {
                        CameraBehaviour camBehavior = controllableActor.gameObject.GetComponent<CameraBehaviour>();
                        camBehavior.cameraLocked = false;
                    }
                    controllableActor.currentCameraOverrideZone = null;
                }
            }
        }
    }

    /// <summary>
    /// Called by the zone that is taking over. It leaves the camera lock alone, because the new
    /// zone sets it.
    /// </summary>
    public void CloseExternally()
    {
        overrideIsActive = false;
        if (this.deactivateSelfOnExit)
        {
            this.ownCollider.enabled = false;
        }
    }
}
