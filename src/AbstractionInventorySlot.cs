/*
 * Shows one inventory slot as an item sprite and a quantity text, filled either from the active
 * player's character data or from values passed in. The refresh methods find the player through
 * the game manager on first use. They read the item ID and quantity at the given slot of that
 * character's inventory and look the ID up in the core item database. Start must run first,
 * because it caches the game manager and core.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractionInventorySlot : MonoBehaviour
{
    public Text itemQuantity;
    public Image itemImage;
    public Image itemWindow;
    public Button itemButton;

    /// <summary>
    /// Cached on the first refresh; while the game manager has no player actor, the refresh calls
    /// change nothing.
    /// </summary>
    private AbstractionControllableActor controllableActor;
    private AbstractionGameManager gameManager;
    private AbstractionCore core;

    private DatabaseAbstractionInventoryItem inventoryItem;

    public void Start()
    {
        gameManager = AbstractionGameManager.Instance;
        core = AbstractionCore.Instance;
    }

    private void GetActivePlayer()
    {
        controllableActor = gameManager.playerActor;
    }

    public void RefreshItemDetails(int itemSlot)
    {
        if(controllableActor == null)
        {
            GetActivePlayer();
        }

        if (controllableActor != null)
        {
            // The item ID stored at this slot indexes the core database directly, so it must lie
            // within that database's range.
            inventoryItem =
            core.databaseItems[gameManager.storyGameCharacterData[controllableActor.characterDatabaseStatsID].itemInInventoryID[itemSlot]];

            itemQuantity.text =
                gameManager.storyGameCharacterData[controllableActor.characterDatabaseStatsID].
                                            itemInInventoryQuantity[itemSlot].ToString();
            itemImage.sprite = inventoryItem.itemSprite;
        }
    }

    public void RefreshStorageDetails(int itemSlot)
    {
        if (controllableActor == null)
        {
            GetActivePlayer();
        }

        if (controllableActor != null)
        {
            inventoryItem =
            core.databaseItems[gameManager.storyGameCharacterData[controllableActor.characterDatabaseStatsID].itemInInventoryID[itemSlot]];

            itemQuantity.text =
                gameManager.storyGameCharacterData[controllableActor.characterDatabaseStatsID].
                                            itemInInventoryQuantity[itemSlot].ToString();
            itemImage.sprite = inventoryItem.itemSprite;
        }
    }

    public void ClearContents()
    {
        itemQuantity.text = string.Empty;
        // Hides both the text and the image, so the slot stays blank until SetNewContents enables
        // the image again.
        itemQuantity.enabled = false;
        itemImage.enabled = false;
    }

    public void SetNewContents(Sprite inSprite, int inQuantity, bool showQuantity)
    {
        itemQuantity.text = inQuantity.ToString();
        // The quantity text is always written but shown only when asked, while the image is always
        // shown.
        itemQuantity.enabled = showQuantity;
        itemImage.sprite = inSprite;
        itemImage.enabled = true;
    }
}
