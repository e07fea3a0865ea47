using UnityEngine;

public class EventIntroDriving : MonoBehaviour 
{
	private AbstractionGameManager gameManager;


	/// <summary>
	/// Seconds the driving intro runs before the ranger station level is requested.
	/// </summary>
	private float timeToTransition = 15;

	// Use this for initialization
	void Start () 
	{
		gameManager = AbstractionGameManager.Instance;

	}
	
	// Update is called once per frame
	void Update () 
	{
		timeToTransition -= Time.deltaTime;
		if(timeToTransition <= 0.01f)
		{
			gameManager.LoadNextLevel("gameplayRangerStation");
		}
	}
}
