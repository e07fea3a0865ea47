// Stand-in for an outside character-motor package (not that package), used by Follower.cs: it moves its
// object along the desired direction each frame and turns it to the desired facing.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public Vector3 desiredMovementDirection;
	public Vector3 desiredFacingDirection;

	void Update()
	{
		transform.position += desiredMovementDirection * Time.deltaTime;
		if (desiredFacingDirection != Vector3.zero) transform.rotation = Quaternion.LookRotation(desiredFacingDirection, transform.up);
	}
}

public static class Util
{
	public static Vector3 ProjectOntoPlane(Vector3 v, Vector3 normal)
	{
		return Vector3.ProjectOnPlane(v, normal);
	}
}
