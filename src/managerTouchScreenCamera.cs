using UnityEngine;

public class managerTouchScreenCamera : MonoBehaviour {

	private AbstractionGameManager gameManager;
	public int cameraID;

	// Use this for initialization
	void Start () {
		gameManager = AbstractionGameManager.Instance;

		// cameraID picks the shared slot: 0 fills touchScreenCamera and 1 fills
		// touchScreenUICamera. Any other value registers nothing.
		if (cameraID == 0) {
			gameManager.touchScreenCamera = gameObject.GetComponent<Camera> ();
		}
		if (cameraID == 1) {
			gameManager.touchScreenUICamera = gameObject.GetComponent<Camera> ();
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
