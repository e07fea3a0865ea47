using UnityEngine;

/// <summary>
/// Laser effect switch on a weapon; the weapon only turns it on and off (enabled).
/// </summary>
public class manager_laser : MonoBehaviour {
}
