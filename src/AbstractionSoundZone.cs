using UnityEngine;

/// <summary>
/// Represents a spherical sound zone belonging to a controllable actor.
/// </summary>
public class AbstractionSoundZone : MonoBehaviour
{
    /// <summary>
    /// The controllable actor this sound zone belongs to.
    /// </summary>
    public AbstractionControllableActor controllableActor;
    
    /// <summary>
    /// The colliders attached to this object.
    /// </summary>
    public Collider collider;
    public SphereCollider sphereCollider;

    /// <summary>
    /// Indicates whether the object is activated or not.
    /// </summary>
    public bool isActivated = true;

    /// <summary>
    /// Called before the first frame update.
    /// </summary>
    private void Start()
    {
        if (controllableActor == null)
        {
            // Keeps an inspector-assigned actor; otherwise searches this object and its parents.
            controllableActor = GetComponentInParent<AbstractionControllableActor>();
        }
        collider = GetComponent<Collider>();
        // Only this object is searched; SetRange needs this, so call it after Start.
        sphereCollider = GetComponent<SphereCollider>();
    }

    /// <summary>
    /// Called once per frame.
    /// </summary>
    private void Update()
    {
    }
    
    public void SetRange(int inRange)
    {
        // The int widens to float, so 5 equals radius 5.0 and no write happens.
        if(sphereCollider.radius!=inRange)
        {
            sphereCollider.radius = inRange;
        }
    }
}
