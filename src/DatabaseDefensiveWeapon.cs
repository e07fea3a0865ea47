using UnityEngine;

/// <summary>
/// Defensive weapon asset, a kind of melee weapon.
/// </summary>
[System.Serializable]
[CreateAssetMenu(fileName = "New Defensive Weapon", menuName = "Abstraction/Item/Defensive Weapon")]
public class DatabaseDefensiveWeapon : DatabaseWeaponMelee 
{
	// Use this for initialization
	void Start () 
	{		
	}
	
	// Update is called once per frame
	void Update () 
	{		
	}
}
