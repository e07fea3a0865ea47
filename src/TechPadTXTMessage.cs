using UnityEngine;

/// <summary>
/// Data for one text message on the device. Start and Update do nothing.
/// </summary>
public class TechPadTXTMessage : MonoBehaviour {

	public int TechPadCoreOS;

	public string TXTcontent;
	public string TXTSenderNumber;

	public Texture2D TXTattachmentImage;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
