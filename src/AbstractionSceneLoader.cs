/*
 * Runs in the loader scene and loads gameManager.nextRoomToLoad after first unloading unused
 * assets and forcing a garbage collection. With allowAsyncLoading it streams the scene in a
 * coroutine, driving five radial images from the load progress, and allows activation once loading
 * reaches the hold point. Otherwise it loads synchronously after one second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System;

public class AbstractionSceneLoader : MonoBehaviour {

    private AbstractionGameManager gameManager;
    protected AsyncOperation _asyncOperation;
    protected float _fillTarget = 0;
    public CanvasGroup LoadingProgressBar;
    public Image innerCircle1;
    public Image innerCircle2;
    public Image outerCircle1;
    public Image outerCircle2;
    public Image outerCircle3;
    private bool meterMaxedOut;
    public bool allowAsyncLoading = true;

    protected float _fadeDuration = 0.5f;
    public float LoadCompleteDelay = 0.5f;
    public float ExitFadeDuration = 0.2f;

	// Use this for initialization
	void Start ()
    {
        gameManager = AbstractionGameManager.Instance;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        if (allowAsyncLoading)
        {
            StartCoroutine(LoadAsynchronously());
        }
        else
        {
            Invoke("LoadNextLevel", 1f);
        }
	}
    void Update()
    {
    }
    void LoadRoom()
    {
        SceneManager.LoadScene(gameManager.nextRoomToLoad);
    }
    void LoadNextLevel()
    {
        Application.LoadLevel(gameManager.nextRoomToLoad);
    }
    protected virtual IEnumerator LoadAsynchronously()
    {
        LoadingSetup();

        _asyncOperation =  SceneManager.LoadSceneAsync(gameManager.nextRoomToLoad);
        // With activation held back, progress stops at 0.9, so the loop ends there. The 1.11
        // factor stretches 0 to 0.9 onto roughly 0 to 1 (0.9 × 1.11 = 0.999); the inner circles
        // empty as the outer circles fill.
        _asyncOperation.allowSceneActivation = false;
        while (_asyncOperation.progress < (0.9f))
        {
            _fillTarget = _asyncOperation.progress;
            _fillTarget *= 1.11f;
            innerCircle1.fillAmount = 1f - _fillTarget;
            innerCircle2.fillAmount = 1f - _fillTarget;
            
            outerCircle1.fillAmount = _fillTarget;
            outerCircle2.fillAmount = _fillTarget;
            outerCircle3.fillAmount = _fillTarget;
            yield return null;
        }
        _fillTarget = 1.0f;
        _asyncOperation.allowSceneActivation = true;


    }
    /// <summary>
    /// Empty hook run before the load starts; subclasses can override it.
    /// </summary>
    protected virtual void LoadingSetup()
    {
    }
}
