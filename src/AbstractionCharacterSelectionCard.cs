/*
 * Fills in and shows one character card in the selection menu. SetTextVisibility turns every label
 * and child image on or off together. When showing, it then checks the game manager's unlock table
 * and leaves only the locked label visible for a character that is not unlocked. SetPlayerStats
 * writes an actor's stat numbers into the value and bonus labels. The selection menu hides all
 * cards first, then calls both methods for the selected card and only SetTextVisibility for its
 * neighbours.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractionCharacterSelectionCard : MonoBehaviour
{
    public int targetCharacterID;

    public Image[] images;

    public Image imagePortrait;

    public Text textName;
    public Text textAge;
    public Text textSex;
    public Text textBlood;
    public Text textLocked;

    public Text textHP;
    public Text textMelee;
    public Text textGunHandling;
    public Text textGrappling;
    public Text textReloadSpeed;
    public Text textAgility;
    public Text textInventory;

    public Text textValueHP;
    public Text textValueMelee;
    public Text textValueGunHandling;
    public Text textValueGrappling;
    public Text textValueReloadSpeed;
    public Text textValueAgility;
    public Text textValueInventory;

    public Text textBonusHP;
    public Text textBonusMelee;
    public Text textBonusGunHandling;
    public Text textBonusGrappling;
    public Text textBonusReloadSpeed;
    public Text textBonusAgility;
    public Text textBonusInventory;

    public Image levelBarBonusHP;
    public Image levelBarBonusMelee;
    public Image levelBarBonusGunHandling;
    public Image levelBarBonusGrappling;
    public Image levelBarBonusReloadSpeed;
    public Image levelBarBonusAgility;

    /// <summary>
    /// Fetched in Start and fetched again lazily in SetTextVisibility, which can run before this
    /// card's Start.
    /// </summary>
    AbstractionGameManager gameManager;

    // Use this for initialization
    void Start ()
    {
        gameManager = AbstractionGameManager.Instance;

        // Replaces any list set in the Inspector with the Image components on this object and its
        // children, skipping inactive children by default. Until Start runs, SetTextVisibility
        // uses the Inspector array.
        images = GetComponentsInChildren<Image>();
    }

    /// <summary>
    /// Showing a locked card first turns everything on and then turns it back off, so the card ends
    /// with only textLocked shown and no images. Hiding also turns textLocked off.
    /// </summary>
    public void SetTextVisibility(bool inVisibility)
    {
        textName.enabled = inVisibility;
        textAge.enabled = inVisibility;
        textSex.enabled = inVisibility;
        textBlood.enabled = inVisibility;
        textLocked.enabled = inVisibility;

        textHP.enabled = inVisibility;
        textMelee.enabled = inVisibility;
        textGunHandling.enabled = inVisibility;
        textGrappling.enabled = inVisibility;
        textReloadSpeed.enabled = inVisibility;
        textAgility.enabled = inVisibility;
        textInventory.enabled = inVisibility;

        textValueHP.enabled = inVisibility;
        textValueMelee.enabled = inVisibility;
        textValueGunHandling.enabled = inVisibility;
        textValueGrappling.enabled = inVisibility;
        textValueReloadSpeed.enabled = inVisibility;
        textValueAgility.enabled = inVisibility;
        textValueInventory.enabled = inVisibility;

        textBonusHP.enabled = inVisibility;
        textBonusMelee.enabled = inVisibility;
        textBonusGunHandling.enabled = inVisibility;
        textBonusGrappling.enabled = inVisibility;
        textBonusReloadSpeed.enabled = inVisibility;
        textBonusAgility.enabled = inVisibility;
        textBonusInventory.enabled = inVisibility;

        for (int i = 0; i < images.Length; i++)
        {
            images[i].enabled = inVisibility;
        }

        if(inVisibility)
        {
            if(gameManager == null)
            {
                gameManager = AbstractionGameManager.Instance;
            }
            // Only a value of exactly 1 counts as unlocked, and any other value shows the card as
            // locked. targetCharacterID must be a valid index into characterUnlocked.
            if(gameManager.characterUnlocked[targetCharacterID] == 1)
            {
                textLocked.enabled = false;
            }

            else
            {
                textName.enabled = false;
                textAge.enabled = false;
                textSex.enabled = false;
                textBlood.enabled = false;
                textLocked.enabled = true;

                textHP.enabled = false;
                textMelee.enabled = false;
                textGunHandling.enabled = false;
                textGrappling.enabled = false;
                textReloadSpeed.enabled = false;
                textAgility.enabled = false;
                textInventory.enabled = false;

                textValueHP.enabled = false;
                textValueMelee.enabled = false;
                textValueGunHandling.enabled = false;
                textValueGrappling.enabled = false;
                textValueReloadSpeed.enabled = false;
                textValueAgility.enabled = false;
                textValueInventory.enabled = false;

                textBonusHP.enabled = false;
                textBonusMelee.enabled = false;
                textBonusGunHandling.enabled = false;
                textBonusGrappling.enabled = false;
                textBonusReloadSpeed.enabled = false;
                textBonusAgility.enabled = false;
                textBonusInventory.enabled = false;

                for (int i = 0; i < images.Length; i++)
                {
                    images[i].enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// The value and bonus labels receive the same raw numbers from the actor, each converted with
    /// ToString. HP shows maxHealth and inventory shows inventorySize.
    /// </summary>
    public void SetPlayerStats(AbstractionControllableActor actorData, int characterID)
    {
        textValueHP.text = actorData.maxHealth.ToString();
        textValueMelee.text = actorData.statsMeleePower.ToString();
        textValueGunHandling.text = actorData.statsGunStability.ToString();
        textValueGrappling.text = actorData.statsGrapplePower.ToString();
        textValueReloadSpeed.text = actorData.statsReloadSpeed.ToString();
        textValueAgility.text = actorData.statsAgility.ToString();
        textValueInventory.text = actorData.inventorySize.ToString();

        textBonusHP.text = actorData.maxHealth.ToString();
        textBonusMelee.text = actorData.statsMeleePower.ToString();
        textBonusGunHandling.text = actorData.statsGunStability.ToString();
        textBonusGrappling.text = actorData.statsGrapplePower.ToString();
        textBonusReloadSpeed.text = actorData.statsReloadSpeed.ToString();
        textBonusAgility.text = actorData.statsAgility.ToString();
        textBonusInventory.text = actorData.inventorySize.ToString();
    }
}
