using UnityEngine;

//This Abstract Script, used for constructing databases from the project view.
public class DatabaseInventoryItem : ScriptableObject 
{
	public string itemName;
	
	public bool itemDestroySelfOnUse;
	
	public bool itemCanBeUsed;
	public bool itemUsageTriggersPrefab;
	
	public bool itemCanBeEquipped;
	
	public GameObject itemGraphicModel;
	public GameObject itemUsagePrafab;
	
	/// <summary>
	/// Default stack size is 1, so an item does not stack unless this is raised.
	/// </summary>
	public int itemMaxStackSize = 1;	
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
