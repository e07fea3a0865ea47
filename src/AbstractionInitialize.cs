using UnityEngine;
using UnityEngine.SceneManagement;

public class AbstractionInitialize : MonoBehaviour {
    public string nextRoom;
    public AudioClip music;
    private AbstractionGameManager gameManager;

	// Use this for initialization
	
	void Start () {
        gameManager = AbstractionGameManager.Instance;

        // Music starts before the scene switch; the persistent manager owns the player.
        gameManager.PlayMusic(music);


        SceneManager.LoadScene("splashHalloween");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
