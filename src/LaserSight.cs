using UnityEngine;

/// <summary>
/// Laser on a weapon: while enabled, a ray along its forward refreshes hitInfo every frame.
/// </summary>
public class LaserSight : MonoBehaviour {

	public float reachDistance = 1000f;
	public RaycastHit hitInfo;

	// Update is called once per frame
	void Update () {
		Physics.Raycast(transform.position, transform.forward, out hitInfo, reachDistance);
	}
}
