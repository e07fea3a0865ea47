using UnityEngine;

/// <summary>
/// Links a grapple trigger collider back to the enemy it belongs to.
/// </summary>
public class AbstractionEnemyGrappleTrigger : MonoBehaviour
{
	public AbstractionEnemy owner;
	
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
