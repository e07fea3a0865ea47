/*
 * Holds where a room change leads: a room name, a spawn point ID and a forced character value that
 * defaults to -1. Start caches the game manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AbstractionTeleportPoint : MonoBehaviour {
	
	public string nextRoomName;
	public int nextSpawnPointID;
	public bool activated;
		
	public int forceCharacterChange = -1;
	
	AbstractionGameManager gameManager;
	AbstractionFadeTransitionManager fadeManager;
	
	// Use this for initialization
	void Start () {
        gameManager = AbstractionGameManager.Instance;
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void StartTeleport() {

	}
	
	public void PerformTeleport() {

	}
}
