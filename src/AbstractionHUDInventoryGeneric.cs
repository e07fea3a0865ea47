/*
 * Holds references to an inventory HUD's slot components and a condition text; Start and Update do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractionHUDInventoryGeneric : MonoBehaviour
{
    public AbstractionInventorySlot[] inventorySlots;

    public Text textCondition;

    void Start()
    {
    }
    
    void Update()
    {
        
    }
}
