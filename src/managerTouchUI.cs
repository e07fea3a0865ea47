/*
 * Slides the touch pad image between a lowered y of -600 and a raised y of 0 at 500 units per
 * second, following the game manager's touchUIUsageMode. Other mode values leave the pad where it
 * is.
 */
using UnityEngine;
using UnityEngine.UI;

public class managerTouchUI : MonoBehaviour {

	private AbstractionGameManager gameManager;
	public Image imageTechPad;
	

	// Use this for initialization
	void Start () {
		gameManager = AbstractionGameManager.Instance;
	}
	
	// Update is called once per frame
	void Update () {
		// slide down touch pad
		if (gameManager.touchUIUsageMode == 0) {
			if (imageTechPad.rectTransform.localPosition.y > -600) {
				Vector2 padPos = imageTechPad.rectTransform.localPosition;
				// Starting from 0, the pad reaches -600 in 1.2 seconds, and the touch-screen
				// camera is enabled on every frame of the descent.
				padPos.y -= 500 * Time.deltaTime;
				if (padPos.y < -600) {
					padPos.y = -600;
				}

				gameManager.touchScreenCamera.enabled = true;
				imageTechPad.rectTransform.localPosition = padPos;
			}
		}

		// slide up touch pad
		if (gameManager.touchUIUsageMode == 1) {
			if (imageTechPad.rectTransform.localPosition.y < 0) {
				Vector2 padPos = imageTechPad.rectTransform.localPosition;
				padPos.y += 500 * Time.deltaTime;
				// The camera is turned off only in the frame where the raised position is clamped
				// to 0.
				if (padPos.y > 0) {
					padPos.y = 0;
					gameManager.touchScreenCamera.enabled = false;
				}
				imageTechPad.rectTransform.localPosition = padPos;
			}
		}
	}
}
