using UnityEngine;

public class managerSceneLoader : MonoBehaviour {

	private AbstractionGameManager gameManager;

	// Use this for initialization
	void Start () {
		gameManager = AbstractionGameManager.Instance;

		Resources.UnloadUnusedAssets ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Loads the target scene in LateUpdate, after Start has already asked to unload unused assets.
	/// </summary>
	void LateUpdate() {
		Application.LoadLevel(gameManager.nextRoomToLoad);
	}
}
