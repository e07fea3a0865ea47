/*
 * Forces a garbage collection and starts unloading unused assets, then loads "loadNextScene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AbstractionEmptySceneLoader : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        System.GC.Collect();

        Resources.UnloadUnusedAssets();

        SceneManager.LoadScene("loadNextScene");
    }
}
