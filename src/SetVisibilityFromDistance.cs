/*
 * Hides every renderer on this object and its children while targetMainObject is farther away than
 * maxDistance, and shows them again once it is back within range.
 */
using UnityEngine;

public class SetVisibilityFromDistance : MonoBehaviour {

	public float maxDistance;
	public GameObject targetMainObject;
	private Renderer[] listOfRenderers;
	private float timeAttemptProcess = 1.5f;

	void Start () {
		listOfRenderers = gameObject.GetComponentsInChildren<Renderer> ();
	}
	
	void Update () {

		timeAttemptProcess -= Time.deltaTime;
		// Checks run only when the timer drops below 0.1. Reset to 1.0–1.5, this spaces checks
		// about 0.9–1.4 seconds apart, and the first comes about 1.4 seconds after start.
		if (timeAttemptProcess < 0.1f) {

			// random time between 1-1.5 to optimize performance
			timeAttemptProcess = 1.0f + Random.Range(0f, .5f);

			float distance = Vector3.Distance (gameObject.transform.position, targetMainObject.transform.position);
			if (distance > maxDistance) {
				// The first renderer's state stands for the group, so the loop only runs when
				// visibility actually needs to change.
				if (listOfRenderers [0].enabled == true) {
					foreach (Renderer objRenderer in listOfRenderers)
					{
						objRenderer.enabled = false;
					}
				}
			} else {
				if (listOfRenderers [0].enabled == false) {
					foreach (Renderer objRenderer in listOfRenderers)
					{
						objRenderer.enabled = true;
					}
				}
			}
		}

	}
}
