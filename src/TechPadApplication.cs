using UnityEngine;

/// <summary>
/// Data for one device app. It has no behavior, and the fields are set in the inspector.
/// </summary>
public class TechPadApplication : MonoBehaviour {

	//main app data
	public int applicationType;
	public int applicationDataPosition;

	//basic app meta
	public int applicationID;
	public string applicationName = "Name";
	public string applicationDescription = "Description";

	//audio
	public AudioClip applicationEntrySound;
}
