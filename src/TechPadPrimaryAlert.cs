using UnityEngine;

/// <summary>
/// Data for one device alert. Start and Update do nothing.
/// </summary>
public class TechPadPrimaryAlert : MonoBehaviour {
	public int AlertMessageType;

	//alert message
	public string AlertMessageText;

	//image set for app icon
	public Texture2D AlertMessageIcon;

	//if tapped, what app to open/execute
	public int AlertMessageIconApplicationToOpen;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
