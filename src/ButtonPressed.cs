/*
 * Per-button one-frame flags that are set by a push call and stay true until ResetButtons clears
 * the whole set, so a reader has to poll them during the frame the push happened in.
 */
using UnityEngine;



/// <summary>
/// One-frame flags for a button going down, set by ElrilioControlLayer and cleared from its
/// LateUpdate.
/// </summary>
public class ButtonPressed : MonoBehaviour 
{
    public bool A = new bool();
    public bool B = new bool();
    public bool X = new bool();
    public bool Y = new bool();
    public bool L = new bool();
    public bool R = new bool();
    public bool ZR = new bool();
    public bool ZL = new bool();
    public bool ControlStickLeft = new bool();
    public bool ControlStickRight = new bool();
    public bool Start = new bool();
    public bool Select = new bool();
    
    public bool DPadUp = new bool();
    public bool DPadDown = new bool();
    public bool DPadLeft = new bool();
    public bool DPadRight = new bool();

    /// <summary>
    /// Clears all sixteen flags at once. A flag missing here would keep reporting a fresh press on
    /// every later frame.
    /// </summary>
    public void ResetButtons()
    {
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
