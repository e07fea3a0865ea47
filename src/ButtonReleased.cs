/*
 * Unity component with the same sixteen per-input flags as ButtonHeld, plus ResetButtons, which
 * sets every flag to false in one call.
 */
using UnityEngine;

public class ButtonReleased : MonoBehaviour
{
    /// <summary>
    /// Any flag added to this list must also be cleared in ResetButtons, or it keeps its value
    /// across resets.
    /// </summary>
    public bool A;
    public bool B;
    public bool X;
    public bool Y;
    public bool L;
    public bool R;
    public bool ZR;
    public bool ZL;
    public bool ControlStickLeft;
    public bool ControlStickRight;
    public bool Start;
    public bool Select;
    public bool DPadUp;
    public bool DPadDown;
    public bool DPadLeft;
    public bool DPadRight;

    /// <summary>
    /// Clears the face, shoulder, stick, Start, Select and D-pad flags.
    /// </summary>
    public void ResetButtons()
    {
        // All sixteen fields are assigned, so afterwards no flag reads true until set again.
        A = false;
        B = false;
        X = false;
        Y = false;
        L = false;
        R = false;
        ZR = false;
        ZL = false;
        ControlStickLeft = false;
        ControlStickRight = false;
        Start = false;
        Select = false;
        DPadUp = false;
        DPadDown = false;
        DPadLeft = false;
        DPadRight = false;
    }
}
