/*
 * Switches a camera off in two steps. SpecialDeactivate swaps in emptyLayerMask so nothing
 * renders, then disables the camera 0.2 seconds later. SpecialActivate cancels that pending step
 * and restores the mask read from the camera at Start.
 */
using UnityEngine;

public class AbstractionSpecialCamera : MonoBehaviour {

    public Camera targetCamera;
    int[] defaultCullingLayers;
    public LayerMask defaultLayerMask;
    public LayerMask emptyLayerMask;

    // Use this for initialization
    void Start () {
        defaultLayerMask = targetCamera.cullingMask;    
	}

    public void SpecialDeactivate() {
        targetCamera.cullingMask = emptyLayerMask;
        Invoke("Deactivate", 0.2f);
    }

	void Deactivate() {
		targetCamera.enabled = false;
	}
	
	public void SpecialActivate() {
		CancelInvoke("Deactivate");
		targetCamera.enabled = true;
		targetCamera.cullingMask = defaultLayerMask;
	}
}
