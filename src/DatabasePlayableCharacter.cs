using UnityEngine;

/// <summary>
/// Asset that holds a playable character's name.
/// </summary>
[System.Serializable]
[CreateAssetMenu(fileName = "New Character", menuName = "Abstraction/Playable Character")]
public class DatabasePlayableCharacter : ScriptableObject 
{
	public string characterName;
	
	// Use this for initialization
	void Start () 
	{		
	}
	
	// Update is called once per frame
	void Update () 
	{		
	}
}
