using UnityEngine;

/// <summary>
/// Usable item asset with no extra fields.
/// </summary>
[System.Serializable]
[CreateAssetMenu(fileName = "New Usable", menuName = "Abstraction/Item/Inventory Item")]
public class DatabaseItemUsable : DatabaseInventoryItem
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
