/*
 * Turns screen input into ElrilioControlLayer calls and keeps the touch overlay in step with the
 * player. Once a player controller exists, each frame copies the two joysticks into the stick
 * vectors. It then turns a click that raycasts onto a named object into a push, and releases every
 * held button on mouse-up. After that it fades two canvas groups and swaps the melee and shoot
 * icons. UI callbacks either pulse a button, by pushing it and scheduling its release 0.2 s later
 * through Invoke on the layer, or toggle its held state.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;



/// <summary>
/// Feeds ElrilioControlLayer from on-screen joysticks, UI buttons and raycast-hit buttons, and
/// fades the touch UI with player state.
/// </summary>
public class ElrilioControlTouch : MonoBehaviour 
{
    /// <summary>
    /// Taken from the manager's singleton in Start. Update returns early until that manager has a
    /// playerController.
    /// </summary>
    private AbstractionGameManager gameManager;
    
    public ElrilioControlLayer controlLayer;
    
    public Camera touchCamera;

    public UnityStandardAssets.CrossPlatformInput.Joystick joystickLeft;
    public UnityStandardAssets.CrossPlatformInput.Joystick joystickRight;
    public CanvasGroup canvasGroupMain;
	public CanvasGroup canvasGroupExtra;
    public GameObject inventoryUI;

    public GameObject imageMelee;
    public GameObject imageShoot;
    
    // Use this for initialization
    void Start () 
    {
        gameManager = AbstractionGameManager.Instance;
        // Replaces any Inspector-assigned layer with the manager's, so every input source writes
        // into one shared layer.
        controlLayer = gameManager.controlLayer;
    }

    // Update is called once per frame
    void Update () 
    {
        // With no player controller nothing below runs, ProcessTouchInput included, so the stick
        // vectors keep their last values.
        if(gameManager.playerController == null)
            return;
        
        ProcessTouchInput();
        
        // While input is locked, an L that was toggled on is released so it does not stay latched
        // through the lock.
        if(gameManager.playerController.inputLock)
        {
            if(controlLayer.buttonHeld.L)
                controlLayer.releaseButtonL();
        }

        if(gameManager.playerController.inputLock)
        {
            // Alpha moves 3 units per second. At 60 fps deltaTime is about 0.0167, so each step is
            // about 0.05 and a full fade takes roughly 20 frames.
            if(canvasGroupMain.alpha > 0.0f) 
                canvasGroupMain.alpha -= 3.0f * Time.deltaTime;
        } else
        {
            if(canvasGroupMain.alpha < 1.0f) 
                canvasGroupMain.alpha += 3.0f * Time.deltaTime;
        }
        
        // The extra group fades out while the controlled actor has an event active, and fades back
        // in otherwise.
        if(gameManager.playerController.controllableActor.hasEventActivated)
        {
			if(canvasGroupExtra.alpha > 0.0f) 
				canvasGroupExtra.alpha -= 3.0f * Time.deltaTime;
        } else
        {
			if(canvasGroupExtra.alpha < 1.0f) 
				canvasGroupExtra.alpha += 3.0f * Time.deltaTime;
        }
        
        
        // When aiming, the shoot icon shows only if a main weapon is equipped. When not aiming,
        // the melee icon shows only if a sub weapon is equipped. Each branch hides the other icon,
        // so the two are never shown together.
        if(gameManager.playerController.aim)
        {
            if(imageMelee.activeInHierarchy)
                imageMelee.SetActive(false);
            
            if(gameManager.playerController.controllableActor.equippedWeaponMain != null)
            {
                if(!imageShoot.activeInHierarchy)
                    imageShoot.SetActive(true);
            } else
            {
                if(imageShoot.activeInHierarchy)
                    imageShoot.SetActive(false);
            }
            
        } else
        {
            if(imageShoot.activeInHierarchy)
                imageShoot.SetActive(false);
            
            if(gameManager.playerController.controllableActor.equippedWeaponSub != null)
            {
                if(!imageMelee.activeInHierarchy)
                    imageMelee.SetActive(true);
            } else
            {
                if(imageMelee.activeInHierarchy)
                    imageMelee.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// Pulses A: held stays true for 0.2 s, while pressed lasts only until the layer's next
    /// LateUpdate. The string has to match a method name on ElrilioControlLayer, because Invoke
    /// looks it up by name.
    /// </summary>
    public void PressButtonA()
    {
        controlLayer.pushButtonA();
		controlLayer.Invoke ("releaseButtonA",0.2f);
    }

	/// <summary>
	/// Toggle: each tap flips B between pushed and released, so B stays held from one tap to the
	/// next.
	/// </summary>
	public void PressButtonB()
	{
        if(!controlLayer.buttonHeld.B)
			controlLayer.pushButtonB();
		else
			controlLayer.releaseButtonB();
	}

    public void PressButtonZL()
    {
        controlLayer.pushButtonZL();
        controlLayer.Invoke ("releaseButtonZL",0.2f);
    }

    /// <summary>
    /// Always pushes B first, then toggles the inventory, and pulses X only when that toggle left
    /// the inventory active. B stays held, so the next PressButtonB tap releases it.
    /// </summary>
    public void PressButtonX()
    {
		controlLayer.pushButtonB();
        // activeInHierarchy reflects the new state only when the inventory's parents are active.
        // If they are not, X is never pulsed.
        inventoryUI.SetActive(!inventoryUI.activeInHierarchy);
        if(inventoryUI.activeInHierarchy)
        {
            controlLayer.pushButtonX();
            controlLayer.Invoke ("releaseButtonX",0.2f);
        }
    }

    public void PressButtonL()
    {
        if(!controlLayer.buttonHeld.L)
            controlLayer.pushButtonL();
        else
            controlLayer.releaseButtonL();
    }
    
	public void PressButtonR()
	{
        if(!controlLayer.buttonHeld.R)
			controlLayer.pushButtonR();
		else
			controlLayer.releaseButtonR();
    }
    

    
    /// <summary>
    /// The left stick passes through unscaled, while the right stick is scaled by 0.3. For example,
    /// a full deflection of (1, 0) becomes (0.3, 0).
    /// </summary>
    private void ProcessTouchInput()
    {
        controlLayer.ControlStickLeft.x = joystickLeft.axisOutput.x * 1.0f;
        controlLayer.ControlStickLeft.y = joystickLeft.axisOutput.y * 1.0f;
        
        controlLayer.ControlStickRight.x = joystickRight.axisOutput.x * 0.3f;
        controlLayer.ControlStickRight.y = joystickRight.axisOutput.y * 0.3f;
        
        
        // The sticks are copied even when there is no touchCamera. Only the raycast button path
        // needs the camera.
        if(touchCamera == null)
            return;
        
        // True only in the frame the click starts, so each press runs a single raycast. An object
        // whose name matches none of the strings pushes nothing.
        if(Input.GetMouseButtonDown(0))
        {
            Ray ray = touchCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            
            // The button objects need 3D colliders for Physics.Raycast to hit them. Names are
            // compared exactly, and D-pad names are not checked.
            if (Physics.Raycast (ray, out hit))
            {
                if(hit.transform.gameObject.name == "ButtonA") 
                    controlLayer.pushButtonA();
                
                if(hit.transform.gameObject.name == "ButtonB") 
                    controlLayer.pushButtonB();
                
                if(hit.transform.gameObject.name == "ButtonX") 
                    controlLayer.pushButtonX();
                
                if(hit.transform.gameObject.name == "ButtonY") 
                    controlLayer.pushButtonY();
                
                if(hit.transform.gameObject.name == "ButtonL") 
                    controlLayer.pushButtonL();
                
                if(hit.transform.gameObject.name == "ButtonR") 
                    controlLayer.pushButtonR();
                
                if(hit.transform.gameObject.name == "ButtonZL") 
                    controlLayer.pushButtonZL();
                
                if(hit.transform.gameObject.name == "ButtonZR") 
                    controlLayer.pushButtonZR();
                
                if(hit.transform.gameObject.name == "ButtonStart") 
                    controlLayer.pushButtonStart();
                
                if(hit.transform.gameObject.name == "ButtonSelect") 
                    controlLayer.pushButtonSelect();
            }
        }
        
        // Releases every held button on mouse-up, including B, L and R held through the UI
        // toggles, not only the button that was clicked.
        if(Input.GetMouseButtonUp(0))
        {
            if(controlLayer.buttonHeld.A)
                controlLayer.releaseButtonA();
            
            if(controlLayer.buttonHeld.B)
                controlLayer.releaseButtonB();
            
            if(controlLayer.buttonHeld.X)
                controlLayer.releaseButtonX();
            
            if(controlLayer.buttonHeld.Y)
                controlLayer.releaseButtonY();
            
            if(controlLayer.buttonHeld.L)
                controlLayer.releaseButtonL();
            
            if(controlLayer.buttonHeld.R)
                controlLayer.releaseButtonR();
            
            if(controlLayer.buttonHeld.ZR)
                controlLayer.releaseButtonZR();
            
            if(controlLayer.buttonHeld.ZL)
                controlLayer.releaseButtonZL();
            
            if(controlLayer.buttonHeld.Start)
                controlLayer.releaseButtonStart();
            
            if(controlLayer.buttonHeld.Select)
                controlLayer.releaseButtonSelect();
            
            if(controlLayer.buttonHeld.DPadUp)
                controlLayer.releaseButtonDPadUp();
            
            if(controlLayer.buttonHeld.DPadDown)
                controlLayer.releaseButtonDPadDown();
            
            if(controlLayer.buttonHeld.DPadLeft)
                controlLayer.releaseButtonDPadLeft();
            
            if(controlLayer.buttonHeld.DPadRight)
                controlLayer.releaseButtonDPadRight();
        }
    }
}
