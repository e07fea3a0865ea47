/*
 * At start, swaps the main texture on a renderer (its own by default) when the named switch is on
 * in the game manager, then forces a garbage collection and unloads unused assets.
 */
using UnityEngine;

public class ChangeMaterialViaSwitch : MonoBehaviour {

    public Renderer rendererToChange;
    public Texture2D newTexture;
    private Material rendererMaterial;
    public string switchName;
    private AbstractionGameManager gameManager;

    void Start () {
        this.gameManager = AbstractionGameManager.Instance;
        if(rendererToChange == null)
        {
            rendererToChange = this.GetComponent<Renderer>();
        }

        if (switchName != string.Empty && this.gameManager.GetSwitchStatusByName(switchName) == true)
        {
            if (this.rendererToChange != null && this.newTexture != null)
            {
                // Reading Renderer.material gives this renderer its own material instance, so
                // other objects that share the material keep the old texture.
                this.rendererMaterial = this.rendererToChange.material;
                this.rendererMaterial.SetTexture("_MainTex", this.newTexture);
            }
        }
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    void Update () {
	
	}
}
