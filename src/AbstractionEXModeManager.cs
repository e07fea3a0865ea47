/*
 * Declares an empty EX mode component with no fields or methods.
 */
using UnityEngine;

public class AbstractionEXModeManager : MonoBehaviour
{
}
