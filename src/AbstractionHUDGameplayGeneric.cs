/*
 * A generic gameplay HUD component whose Start and Update do nothing.
 */
using UnityEngine;

public class AbstractionHUDGameplayGeneric : MonoBehaviour
{
    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
}
