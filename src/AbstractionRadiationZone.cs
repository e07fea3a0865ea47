/*
 * Pulses a damage collider: it starts off, then every repeatTime seconds (2.5 by default, first
 * pulse after one interval) it is on for 0.2 seconds.
 */
using UnityEngine;

public class AbstractionRadiationZone : MonoBehaviour {

    public Collider damageCollider;
    public float repeatTime = 2.5f;

    // Use this for initialization
    void Start () {
        damageCollider.enabled = false;
		InvokeRepeating("ActivateCollider", repeatTime, repeatTime);
	}

	void ActivateCollider() {
		damageCollider.enabled = true;
		Invoke("DeactivateCollider", 0.2f);
	}
	
	void DeactivateCollider() {
		damageCollider.enabled = false;
	}
}
