using UnityEngine;

/// <summary>
/// Clock of the TechPad, referenced by TechPadCoreOS; it holds no data of its own.
/// </summary>
public class dateTimeKeeper : MonoBehaviour {
}
