using UnityEngine;

/// <summary>
/// Armor component. It holds no data.
/// </summary>
public class DatabaseItemArmor : MonoBehaviour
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
