using UnityEngine;

/// <summary>
/// Both callbacks are empty; Unity still calls the defined Update.
/// </summary>
public class AbstractionWeaponCustomizeMenu : MonoBehaviour 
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
