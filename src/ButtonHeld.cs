/*
 * Unity component holding one public bool per controller input (face, shoulder, stick-click,
 * Start, Select, D-pad), with no methods of its own.
 */
using UnityEngine;

public class ButtonHeld : MonoBehaviour
{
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
}
