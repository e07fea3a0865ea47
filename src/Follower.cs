/*
 * Each frame it steers the sibling CharacterMotor toward target across the plane normal to
 * transform.up. Speed is 2×(distance − desiredDistance): a distance of 5 against 3 gives 4, and a
 * negative value backs away.
 */
using UnityEngine;

public class Follower : MonoBehaviour
{
	public float desiredDistance;
	public GameObject target;

	void Start ()
	{
	}

	void Update ()
	{
		Vector3 offset=target.transform.position - transform.position;
		
		offset=Util.ProjectOntoPlane (offset, transform.up).normalized*offset.magnitude;
		
		float speed=(offset.magnitude-desiredDistance)*2;
		Vector3 direction=offset.normalized*speed;

		CharacterMotor motor=(CharacterMotor)GetComponent(typeof(CharacterMotor));

		motor.desiredMovementDirection = direction;
		motor.desiredFacingDirection = offset;
	}
}
