using UnityEngine;

/// <summary>
/// Melee weapon asset with no extra fields.
/// </summary>
[System.Serializable]
[CreateAssetMenu(fileName = "New Melee Weapon", menuName = "Abstraction/Item/Melee Weapon")]
public class DatabaseWeaponMelee : DatabaseInventoryItem 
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
