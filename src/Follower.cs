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
		Vector3 v=target.transform.position - transform.position;
		
		// Flattens the offset onto the plane perpendicular to this object's up while keeping its
		// length. An offset straight along up becomes zero.
		v=Util.ProjectOntoPlane (v, transform.up).normalized*v.magnitude;
		
		// Speed is twice the gap: 5 units away with desiredDistance 3 gives 4. Inside the distance
		// it goes negative and backs away.
		float distance=(v.magnitude-desiredDistance)*2;
		Vector3 direction=v.normalized*distance;

		CharacterMotor j=(CharacterMotor)GetComponent(typeof(CharacterMotor));

		j.desiredMovementDirection = direction;
		j.desiredFacingDirection = v;
	}
}
