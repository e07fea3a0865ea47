using UnityEngine;

public class DemoCamera : MonoBehaviour {

	public GameObject rotatePivot;
	public float rotateSpeed = 1.0f;

	// Use this for initialization
	void Start () {
		// Parenting to the pivot makes the camera orbit as the pivot turns, at rotateSpeed degrees
		// per second about its up axis.
		transform.SetParent(rotatePivot.transform);
	}
	
	// Update is called once per frame
	void Update () {
		rotatePivot.transform.Rotate(Vector3.up * rotateSpeed * Time.deltaTime);
	}
}
