/*
 * Fades the cinematic letterbox bars and the full-screen blackout in and out each frame by
 * stepping image alpha. The bars follow the game manager's displayCinematicBars flag, and the
 * blackout follows this component's own showBlackout flag. Start caches each image's starting
 * color, and Update steps that cached alpha and writes it back to the images.
 */
using UnityEngine;
using UnityEngine.UI;

public class managerTopUI : MonoBehaviour {

	// main text output
	public Text textBottom;
	public Text textInteraction;

	// black bar management
	public Image imageBlackBarTop;
	public Image imageBlackBarBottom;
	private Color cinemaBarColor;

	// blackout management
	public Image imageBlackout;
	public bool showBlackout = false;
	private Color cinemaBlackoutColor;

	// buttons
	public Image imageButtonInteract;
	public Image imageButtonItemLeft;
	public Image imageButtonItemRight;

	private AbstractionGameManager gameManager;

	// Use this for initialization
	void Start () {
		gameManager = AbstractionGameManager.Instance;

		// Fades start from the alpha set on the images, so a bar that begins at alpha 0 fades in
		// from fully hidden.
		cinemaBarColor = imageBlackBarTop.color;
		cinemaBlackoutColor = imageBlackout.color;

		imageButtonInteract.enabled = false;
		imageButtonItemLeft.enabled = false;
		imageButtonItemRight.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (gameManager.displayCinematicBars == true)
		{
			imageBlackBarTop.enabled = true;
			imageBlackBarBottom.enabled = true;

			if (cinemaBarColor.a < 1) {
				// At 2 per second the bars go from 0 to 1 in about half a second. There is no
				// clamp, so the last step can go slightly past 1.
				cinemaBarColor.a += 2 * Time.deltaTime;
				imageBlackBarTop.color = cinemaBarColor;
				imageBlackBarBottom.color = cinemaBarColor;
			}
		}

		if (gameManager.displayCinematicBars == false)
		{
			if (cinemaBarColor.a > 0) {
				cinemaBarColor.a -= 2 * Time.deltaTime;
				imageBlackBarTop.color = cinemaBarColor;
				imageBlackBarBottom.color = cinemaBarColor;
				
				// The images are disabled only once fully faded, so the bars stay drawn during the
				// fade-out.
				if (cinemaBarColor.a <= 0)
					{
						imageBlackBarTop.enabled = false;
						imageBlackBarBottom.enabled = false;
					}
					
			}
		}

		if (showBlackout == true)
		{
			imageBlackout.enabled = true;

			if (cinemaBlackoutColor.a < 1) {
				// The blackout moves at 1 per second, taking about one second each way.
				cinemaBlackoutColor.a += 1 * Time.deltaTime;
				imageBlackout.color = cinemaBlackoutColor;
			}
		}

		if (showBlackout == false)
		{
			if (cinemaBlackoutColor.a > 0) {
				cinemaBlackoutColor.a -= 1 * Time.deltaTime;
				imageBlackout.color = cinemaBlackoutColor;

				if (cinemaBlackoutColor.a <= 0)
				{
					imageBlackout.enabled = false;
				}
			}
		}


	}
}
