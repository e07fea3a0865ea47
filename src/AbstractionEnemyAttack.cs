using UnityEngine;

/// <summary>
/// Holds the sound clip for an enemy attack entry in possibleAttacks.
/// </summary>
public class AbstractionEnemyAttack : MonoBehaviour
{
	public AudioClip soundEffectToPlay;
	
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
