using UnityEngine;

/// <summary>
/// An empty component; it does nothing yet.
/// </summary>
public class AbstractionCostumeSelection : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
