/*
 * Moves this object through the positions in transformsList as story switches are set, starting at
 * index 0 with a phone-call animation. currentTransform keeps the moves in order, so each one
 * happens once.
 */
using UnityEngine;

public class EventControllerKevinIntro : MonoBehaviour 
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
		animationManager[0].Play ("talkingOnPhone",-1,1.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{

		// These ifs are not exclusive, so if several switches are already set, the object can
		// advance more than one position in a single frame.
		if(gameManager.GetSwitchStatusByName("register camping") &&
		   currentTransform == 0)
		{
			currentTransform = 1;
			
			gameObject.transform.position = transformsList[1].position;
			gameObject.transform.rotation = transformsList[1].rotation;
		}

		if(gameManager.GetSwitchStatusByName("ronnie finds box") &&
		   currentTransform == 1)
		{
			animationManager[0].Play ("standing",-1,1.0f);
			currentTransform = 2;

			gameObject.transform.position = transformsList[2].position;
			gameObject.transform.rotation = transformsList[2].rotation;
		}

		if(gameManager.GetSwitchStatusByName("ronnie checks grandpa box 1") &&
		   currentTransform == 2)
		{
			currentTransform = 3;

			gameObject.transform.position = transformsList[3].position;
			gameObject.transform.rotation = transformsList[3].rotation;
		}



	}
}
