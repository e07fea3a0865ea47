using UnityEngine;

/// <summary>
/// Marks where a player may spawn, matched by spawnPointID.
/// </summary>
public class AbstractionSpawnPoint : MonoBehaviour {

	public int spawnPointID;
	public Renderer marker;
	
	AbstractionGameManager gameManager;

	// Use this for initialization
	void Start () {
		
		// The editor marker is removed at runtime so it never shows in play.
		if (marker != null)
				Destroy(marker.gameObject);
		
		gameManager = AbstractionGameManager.Instance;		
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
}
