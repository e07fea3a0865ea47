/*
 * Places this object at transformsList[1] and switches its animator to "kneeling" once the "kevin
 * thanks registration" switch is set. Moving currentTransform from 0 to 1 makes this happen only
 * once.
 */
using UnityEngine;

public class EventControllerRonnieIntro : MonoBehaviour 
{
	public GameObject[] gameObjectsList;
	
	private AbstractionGameManager gameManager;
	
	public Transform[] transformsList;
	public int currentTransform;
	
	public Animator[] animationManager;
	
	// Use this for initialization
	void Start () 
	{
		gameManager = AbstractionGameManager.Instance;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(gameManager.GetSwitchStatusByName("kevin thanks registration") &&
		   currentTransform == 0)
		{
			animationManager[0].Play("kneeling",-1,1.0f);
			currentTransform = 1;
			
			gameObject.transform.position = transformsList[1].position;
			gameObject.transform.rotation = transformsList[1].rotation;
		}
		
	}
}
