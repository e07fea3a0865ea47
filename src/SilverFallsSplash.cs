using UnityEngine;


public class SilverFallsSplash : MonoBehaviour 
{
    public AbstractionFadeTransitionManager fadeManager;

    // Use this for initialization
    void Start () 
	{
        // The fade starts at 19 s, which leaves 2 s of fade before the scene switch at 21 s.
        Invoke("TriggerFadeOut",19.0f);
        Invoke("GoToTitleScreen",21.0f);
    }
    
    // Update is called once per frame
    void Update () 
    {
        
    }
    
	void TriggerFadeOut()
	{
		fadeManager.TriggerFadeOut ();
	}

    void GoToTitleScreen()
    {
		UnityEngine.SceneManagement.SceneManager.LoadScene ("gameplayANDROIDDesert1");
    }
}
