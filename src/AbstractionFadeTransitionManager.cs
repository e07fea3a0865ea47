using UnityEngine;

/// <summary>
/// Full-screen black group that TriggerFadeOut fades in, at 1 alpha per second, before a scene
/// change.
/// </summary>
public class AbstractionFadeTransitionManager : MonoBehaviour {

	public CanvasGroup fadeGroup;
	private bool fadingOut = false;

	// Update is called once per frame
	void Update () {
		if (fadingOut && fadeGroup.alpha < 1f)
		{
			fadeGroup.alpha += 1f * Time.deltaTime;
		}
	}

	public void TriggerFadeOut() {
		if (!fadeGroup.gameObject.activeInHierarchy)
			fadeGroup.gameObject.SetActive(true);

		fadingOut = true;
	}
}
