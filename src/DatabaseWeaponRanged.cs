using UnityEngine;

/// <summary>
/// Ranged weapon component. It holds no data.
/// </summary>
public class DatabaseWeaponRanged : MonoBehaviour 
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
