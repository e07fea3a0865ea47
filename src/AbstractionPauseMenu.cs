/*
 * Toggles pause whenever the control layer reports the Start button, freezing time with
 * Time.timeScale 0 and showing two optional screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AbstractionPauseMenu : MonoBehaviour {
    public GameObject topPauseScreen, topBottomScreen;
    AbstractionGameManager gameManager;
    ElrilioControlLayer controlLayer;

    // Start is called before the first frame update
    void Start () {
        gameManager = AbstractionGameManager.Instance;
        controlLayer = gameManager.controlLayer;
    }

    // Update is called once per frame
    void Update () {
        // Update still runs while timeScale is 0, so the same button also unpauses.
        if (controlLayer.buttonPressed.Start)
        {
            PerformPause(!gameManager.paused);
        }
    }

    /// <summary>
    /// Either screen reference may be left unassigned; each is only toggled when set.
    /// </summary>
    void PerformPause(bool isPaused) {

        gameManager.paused = isPaused;

        if (isPaused)
        {
            Time.timeScale = 0.0f;

            if (topPauseScreen != null)
            {
                topPauseScreen.SetActive(true);
            }
            if (topBottomScreen != null)
            {
                topBottomScreen.SetActive(true);
            }
        }
        else
        {
            Time.timeScale = 1.0f;
            if (topPauseScreen != null)
            {
                topPauseScreen.SetActive(false);
            }
            if (topBottomScreen != null)
            {
                topBottomScreen.SetActive(false);
            }
        }
    }
}
