/*
 * Acts as a shared virtual controller. Input sources call push and release methods, and each call
 * keeps three per-button flag sets in step: held, pressed and released. Game code reads those
 * flags along with two stick vectors. The three flag components are added to this GameObject in
 * Start, and every push and release method relies on those references. LateUpdate calls
 * ResetButtons on the pressed and released sets after the frame's Update calls, so those sets
 * describe only the current frame.
 */
using UnityEngine;

public class ElrilioControlLayer : MonoBehaviour 
{
    public ButtonHeld buttonHeld;
    public ButtonPressed buttonPressed;
    public ButtonReleased buttonReleased;

    /// <summary>
    /// Stick axes that the touch input code overwrites each frame. The right stick arrives here
    /// already scaled by 0.3.
    /// </summary>
    public Vector2 ControlStickLeft;
    public Vector2 ControlStickRight;

    // Use this for initialization
    void Start () 
    {
        // AddComponent makes new components and the assignment replaces whatever these fields held
        // before, including references set in the Inspector.
        buttonHeld = gameObject.AddComponent<ButtonHeld>();
        buttonPressed = gameObject.AddComponent<ButtonPressed>();
        buttonReleased = gameObject.AddComponent<ButtonReleased>();
    }

    // Update is called once per frame
    void Update () 
    {
        
    }
    
    /// <summary>
    /// Runs after every script's Update, so a press recorded during Update can be read by all
    /// Update methods that frame and is gone by the next frame.
    /// </summary>
    void LateUpdate()
    {
        buttonPressed.ResetButtons();
        buttonReleased.ResetButtons();
    }

    /// <summary>
    /// Every push sets held and pressed and clears released, so a push that follows a release
    /// within the same frame cancels that release edge.
    /// </summary>
    public void pushButtonA() 
    {
        buttonHeld.A = true;
        buttonPressed.A = true;
        buttonReleased.A = false;
    }
    
    /// <summary>
    /// Release also clears pressed, so a push and a release within the same frame leave no press
    /// edge for readers that run afterwards.
    /// </summary>
    public void releaseButtonA() 
    {
        buttonHeld.A = false;
        buttonPressed.A = false;
        buttonReleased.A = true;
    }
    
    public void pushButtonB() 
    {
        buttonHeld.B = true;
        buttonPressed.B = true;
        buttonReleased.B = false;
    }
    
    public void releaseButtonB() 
    {
        buttonHeld.B = false;
        buttonPressed.B = false;
        buttonReleased.B = true;
    }
    
    public void pushButtonX() 
    {
        buttonHeld.X = true;
        buttonPressed.X = true;
        buttonReleased.X = false;
    }
    
    public void releaseButtonX() 
    {
        buttonHeld.X = false;
        buttonPressed.X = false;
        buttonReleased.X = true;
    }
    
    public void pushButtonY() 
    {
        buttonHeld.Y = true;
        buttonPressed.Y = true;
        buttonReleased.Y = false;
    }
    
    public void releaseButtonY() 
    {
        buttonHeld.Y = false;
        buttonPressed.Y = false;
        buttonReleased.Y = true;
    }
    
    public void pushButtonL() 
    {
        buttonHeld.L = true;
        buttonPressed.L = true;
        buttonReleased.L = false;
    }
    
    public void releaseButtonL() 
    {
        buttonHeld.L = false;
        buttonPressed.L = false;
        buttonReleased.L = true;
    }
    
    public void pushButtonR() 
    {
        buttonHeld.R = true;
        buttonPressed.R = true;
        buttonReleased.R = false;
    }
    
    public void releaseButtonR() 
    {
        buttonHeld.R = false;
        buttonPressed.R = false;
        buttonReleased.R = true;
    }
    
    public void pushButtonZL() 
    {
		// Pushing ZL first releases a held B, which sets B's released flag for this frame. This
		// also drops a B that was toggled on by the touch B button.
		if (buttonHeld.B) releaseButtonB ();
        buttonHeld.ZL = true;
        buttonPressed.ZL = true;
        buttonReleased.ZL = false;
    }
    
    public void releaseButtonZL() 
    {
        buttonHeld.ZL = false;
        buttonPressed.ZL = false;
        buttonReleased.ZL = true;
    }
    
    public void pushButtonZR() 
    {
        buttonHeld.ZR = true;
        buttonPressed.ZR = true;
        buttonReleased.ZR = false;
    }
    
    public void releaseButtonZR() 
    {
        buttonHeld.ZR = false;
        buttonPressed.ZR = false;
        buttonReleased.ZR = true;
    }
    
    public void pushButtonStart() 
    {
        buttonHeld.Start = true;
        buttonPressed.Start = true;
        buttonReleased.Start = false;
    }
    
    public void releaseButtonStart() 
    {
        buttonHeld.Start = false;
        buttonPressed.Start = false;
        buttonReleased.Start = true;
    }
    
    public void pushButtonSelect() 
    {
        buttonHeld.Select = true;
        buttonPressed.Select = true;
        buttonReleased.Select = false;
    }
    
    public void releaseButtonSelect() 
    {
        buttonHeld.Select = false;
        buttonPressed.Select = false;
        buttonReleased.Select = true;
    }
    
    /// <summary>
    /// These are click buttons kept in the flag components. They are separate from the Vector2 axis
    /// fields with the same names.
    /// </summary>
    public void pushButtonControlStickLeft() 
    {
        buttonHeld.ControlStickLeft = true;
        buttonPressed.ControlStickLeft = true;
        buttonReleased.ControlStickLeft = false;
    }
    
    public void releaseButtonControlStickLeft() 
    {
        buttonHeld.ControlStickLeft = false;
        buttonPressed.ControlStickLeft = false;
        buttonReleased.ControlStickLeft = true;
    }
    
    public void pushButtonControlStickRight() 
    {
        buttonHeld.ControlStickRight = true;
        buttonPressed.ControlStickRight = true;
        buttonReleased.ControlStickRight = false;
    }
    
    public void releaseButtonControlStickRight() 
    {
        buttonHeld.ControlStickRight = false;
        buttonPressed.ControlStickRight = false;
        buttonReleased.ControlStickRight = true;
    }
    
    /// <summary>
    /// In the touch code, the D-pad is released on mouse-up but never pushed by the raycast path.
    /// </summary>
    public void pushButtonDPadUp() 
    {
        buttonHeld.DPadUp = true;
        buttonPressed.DPadUp = true;
        buttonReleased.DPadUp = false;
    }
    
    public void releaseButtonDPadUp() 
    {
        buttonHeld.DPadUp = false;
        buttonPressed.DPadUp = false;
        buttonReleased.DPadUp = true;
    }
    
    public void pushButtonDPadDown() 
    {
        buttonHeld.DPadDown = true;
        buttonPressed.DPadDown = true;
        buttonReleased.DPadDown = false;
    }
    
    public void releaseButtonDPadDown() 
    {
        buttonHeld.DPadDown = false;
        buttonPressed.DPadDown = false;
        buttonReleased.DPadDown = true;
    }
    
    public void pushButtonDPadLeft() 
    {
        buttonHeld.DPadLeft = true;
        buttonPressed.DPadLeft = true;
        buttonReleased.DPadLeft = false;
    }
    
    public void releaseButtonDPadLeft() 
    {
        buttonHeld.DPadLeft = false;
        buttonPressed.DPadLeft = false;
        buttonReleased.DPadLeft = true;
    }
    
    public void pushButtonDPadRight() 
    {
        buttonHeld.DPadRight = true;
        buttonPressed.DPadRight = true;
        buttonReleased.DPadRight = false;
    }
    
    public void releaseButtonDPadRight() 
    {
        buttonHeld.DPadRight = false;
        buttonPressed.DPadRight = false;
        buttonReleased.DPadRight = true;
    }
}
