using UnityEngine;

/// <summary>
/// Turns its object by rotationSpeed degrees per second while enabled.
/// </summary>
public class Rotatefan : MonoBehaviour {

	public Vector3 rotationSpeed = new Vector3(0f, 360f, 0f);

	// Update is called once per frame
	void Update () {
		transform.Rotate(rotationSpeed * Time.deltaTime);
	}
}
