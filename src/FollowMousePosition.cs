using UnityEngine;

public class FollowMousePosition : MonoBehaviour {

	Vector3 mousePos;
	Vector3 screenPos;
	public Camera mainCamera;

	Vector3 lookPos;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// follow mouse position on screen
		mousePos = Input.mousePosition;
		// ScreenToWorldPoint needs a depth; 100 units puts the look target ahead of the camera
		// instead of at it.
		mousePos.z = 100;
        lookPos = mainCamera.ScreenToWorldPoint(mousePos);
        transform.LookAt(lookPos);
    }
}
