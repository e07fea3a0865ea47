using UnityEngine;


public class SilverFallsHalloweenEnd : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Any left click or tap opens the external page in the browser.
		if (Input.GetMouseButtonDown (0))
			Application.OpenURL ("http://homepage.example");
	}
}
