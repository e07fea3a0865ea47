using UnityEngine;

/// <summary>
/// Grandpa's toolbox, referenced by Event008OpenGrandpaBox1; it holds no data of its own.
/// </summary>
public class ManagerToolbox : MonoBehaviour {
}
