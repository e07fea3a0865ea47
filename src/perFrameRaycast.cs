/*
 * Returns the hit info of a LaserSight found under this object's root, or a default RaycastHit
 * when none was found.
 */
using UnityEngine;

public class perFrameRaycast : MonoBehaviour {

	private LaserSight laserSight;

	public LayerMask layerMask;
	public float reachDistance = 1000f;
	// Use this for initialization
	void Start() {
		laserSight = transform.root.gameObject.GetComponentInChildren<LaserSight>();
		}
	
	void LateUpdate () {
	}
	
	public RaycastHit GethitInfo() {
		if (laserSight != null) {
			return laserSight.hitInfo;
		}
		else
			return new RaycastHit();
	}
}
