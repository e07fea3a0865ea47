using UnityEngine;

public class managerIntroScrollRepeat : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 moveTo = gameObject.transform.position;
		moveTo.z -= 40 * Time.deltaTime;
		
		// Moving at 40 units/s, the object wraps from z 42 back to 220. That is a 178-unit loop
		// lasting about 4.45 s.
		if(gameObject.transform.position.z <= 42)
			moveTo.z = 220;
		
		gameObject.transform.position = moveTo;		
	}
}
