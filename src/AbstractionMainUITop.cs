/*
 * Drives the top HUD overlay each frame from shared game state. Start registers this component on
 * the AbstractionGameManager singleton as manager_topUI, which the player check zone uses to show
 * prompts. It then hides the button images, clears both texts and schedules the opening fade 0.2
 * seconds later. Update shows the climb prompt, fades the bottom message and the cinematic bars at
 * 2 alpha per second (half a second for a full fade), eases the blackout and lifts the fade-in
 * overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractionMainUITop : MonoBehaviour {

    public Image imageMessageBackbar;
    public Text textBottom;
    public Text textInteraction;
    public Image imageBlackout, imageBlackBarTop, imageBlackBarBottom;
    public Image imageButtonInteract, imageButtonBackbar, imageButtonItemLeft, imageButtonItemRight;

    AbstractionGameManager gameManager;

    Color cinemaBarColor;
    /// <summary>
    /// Cached blackout color; later only its alpha changes, so the tint set in the scene is kept.
    /// </summary>
    Color cinemaBlackoutColor;
    public bool showBlackout = false;

    public CanvasGroup groupCinemaBars;
    public CanvasGroup groupCinemaMessage;
    public CanvasGroup fadeIn;

    /// <summary>
    /// Stays false until StartFadeIn runs, so the fade-in overlay holds its starting alpha for the
    /// first 0.2 seconds.
    /// </summary>
    private bool allowFadeIn = false;

    public GameObject grappleHUD, grappleHUDEmergencyWeapon, climbPrompt;

    // Use this for initialization
    void Start () {
        gameManager = AbstractionGameManager.Instance;
        gameManager.manager_topUI = this;

        cinemaBarColor = imageBlackBarTop.color;
        cinemaBlackoutColor = imageBlackout.color;

        imageButtonInteract.enabled = false;
        imageButtonBackbar.enabled = false;
        imageButtonItemLeft.enabled = false;
        imageButtonItemRight.enabled = false;

        textInteraction.text = string.Empty;
        textBottom.text = string.Empty;

        // Invoke looks the method up by name, so renaming StartFadeIn without this string stops
        // the fade-in from ever starting.
        Invoke("StartFadeIn", 0.2f);
    }

    void StartFadeIn() {
        allowFadeIn = true;
    }

    // Update is called once per frame
    void Update () {
        if (gameManager.playerController != null)
        {
            if (gameManager.playerController.readyToClimb)
            {
                // The activeInHierarchy checks avoid calling SetActive every frame when the state
                // already matches.
                if (!climbPrompt.activeInHierarchy)
                    climbPrompt.SetActive(true);
            }
            else
            {
                if (climbPrompt.activeInHierarchy)
                    climbPrompt.SetActive(false);
            }
        }

        // A non-empty bottom text keeps the message bar shown; clearing the text starts the
        // fade-out, and the object is deactivated once alpha reaches 0.
        if (textBottom.text != string.Empty)
        {
            if (!groupCinemaMessage.gameObject.activeInHierarchy)
                groupCinemaMessage.gameObject.SetActive(true);

            if (groupCinemaMessage.alpha < 1f)
                groupCinemaMessage.alpha += 2f * Time.deltaTime;
        }
        else
        {
            if (groupCinemaMessage.alpha > 0f)
                groupCinemaMessage.alpha -= 2f * Time.deltaTime;

            if (groupCinemaMessage.alpha <= 0f)
                groupCinemaMessage.gameObject.SetActive(false);
        }

        if (gameManager.displayCinematicBars)
        {
            if (!groupCinemaBars.gameObject.activeInHierarchy)
                groupCinemaBars.gameObject.SetActive(true);

            if (groupCinemaBars.alpha < 1f)
                groupCinemaBars.alpha += 2f * Time.deltaTime;
        }
        if (!gameManager.displayCinematicBars)
        {
            if (groupCinemaBars.alpha > 0f)
            {
                groupCinemaBars.alpha -= 2f * Time.deltaTime;

                if (groupCinemaBars.alpha <= 0f)
                    groupCinemaBars.gameObject.SetActive(false);
            }
        }

        // The blackout follows showBlackout at 1 alpha per second; the image is turned off once clear.
        if (showBlackout)
        {
            imageBlackout.enabled = true;
            cinemaBlackoutColor.a = Mathf.Min(1f, cinemaBlackoutColor.a + Time.deltaTime);
            imageBlackout.color = cinemaBlackoutColor;
        }
        else if (imageBlackout.enabled)
        {
            cinemaBlackoutColor.a -= Time.deltaTime;
            imageBlackout.color = cinemaBlackoutColor;
            imageBlackout.enabled = cinemaBlackoutColor.a > 0f;
        }

        // Once allowed, the scene fades in from black at 1 alpha per second.
        if (allowFadeIn && fadeIn.alpha > 0f)
            fadeIn.alpha -= Time.deltaTime;
    }

    /// <summary>
    /// Returns the prompt area to the state Start leaves it in.
    /// </summary>
    public void ResetPrompt() {
        imageButtonBackbar.enabled = false;
        imageButtonInteract.enabled = false;
        imageButtonItemLeft.enabled = false;
        imageButtonItemRight.enabled = false;

        if (textInteraction.text != string.Empty)
            textInteraction.text = string.Empty;
    }

    /// <summary>
    /// The emergency weapon is only set while the grapple HUD is active in the hierarchy, so hiding
    /// the HUD leaves the child's own active flag as it was for the next time the HUD appears.
    /// </summary>
    public void SetGrapplingHUDVisibility(bool inVisibility,bool showEmergencyWeapon) {
        grappleHUD.SetActive(inVisibility);

        if (grappleHUD.activeInHierarchy) {
            grappleHUDEmergencyWeapon.SetActive(showEmergencyWeapon);
        }
    }
}
