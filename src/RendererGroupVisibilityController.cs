/*
 * Shows or hides a group of renderers together, taken from a list or from every renderer under a
 * container object. It can hide them all at start, and it switches them to
 * targetRendererVisibility when a collider tagged Player enters this object's trigger.
 */
using UnityEngine;

public class RendererGroupVisibilityController : MonoBehaviour {

	public Renderer[] listOfRenderers;
	public bool targetRendererVisibility;
	public GameObject renderersContainerObject;
	public bool makeInvisibleOnStartup;

	// Use this for initialization
	void Start () {
		// A container replaces any list set by hand, and its own renderer is included.
		if (renderersContainerObject != null) {
			listOfRenderers = renderersContainerObject.GetComponentsInChildren<Renderer> ();
		}
		// hack to script in startup disabled renderers
		if (makeInvisibleOnStartup == true) {
			foreach (Renderer objRenderer in listOfRenderers)
			{
				objRenderer.enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			// The first renderer stands for the whole group, so the list needs at least one entry,
			// and the loop runs only when the state changes.
			if (listOfRenderers [0].enabled != targetRendererVisibility) {
				foreach (Renderer objRenderer in listOfRenderers)
				{
					objRenderer.enabled = targetRendererVisibility;
				}
			}
		}
	}
}
