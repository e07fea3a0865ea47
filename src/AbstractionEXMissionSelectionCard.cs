/*
 * Shows or hides one EX mission card's name, location, four criteria rows and star images, and
 * always puts the locked label in the opposite state. Both public methods apply the same toggles,
 * so either one switches a card between its locked look and its detailed look. The ticket graphic
 * is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractionEXMissionSelectionCard : MonoBehaviour
{
    public Image ticketGraphic;

    public Image[] imageStarRating;

    public Text textMissionName;

    public Text textMissionLocation;

    public Text textMissionLocked;

    [Space(10)]
    public Text textCriteriaLabel1;
    public Text textCriteriaLabel2;
    public Text textCriteriaLabel3;
    public Text textCriteriaLabel4;

    public Text textCriteriaValue1;
    public Text textCriteriaValue2;
    public Text textCriteriaValue3;
    public Text textCriteriaValue4;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// True shows the mission details and stars and hides
    /// the locked label, while false does the reverse.
    /// </summary>
    public void SetMissionIsUnlocked(bool inUnlocked)
    {
        textMissionLocked.enabled = !inUnlocked;
        textMissionName.enabled = inUnlocked;
        textMissionLocation.enabled = inUnlocked;

        textCriteriaLabel1.enabled = inUnlocked;
        textCriteriaLabel2.enabled = inUnlocked;
        textCriteriaLabel3.enabled = inUnlocked;
        textCriteriaLabel4.enabled = inUnlocked;

        textCriteriaValue1.enabled = inUnlocked;
        textCriteriaValue2.enabled = inUnlocked;
        textCriteriaValue3.enabled = inUnlocked;
        textCriteriaValue4.enabled = inUnlocked;

        // The stars follow the flag too, so a locked card shows no rating.
        for (int i = 0; i < imageStarRating.Length; i++)
        {
            imageStarRating[i].enabled = inUnlocked;
        }
    }

    /// <summary>
    /// Has the same effect as SetMissionIsUnlocked. Passing false hides the details but shows
    /// textMissionLocked, so this method cannot blank the whole card.
    /// </summary>
    public void SetTextVisibility(bool inVisibility)
    {
        textMissionLocked.enabled = !inVisibility;
        textMissionName.enabled = inVisibility;
        textMissionLocation.enabled = inVisibility;

        textCriteriaLabel1.enabled = inVisibility;
        textCriteriaLabel2.enabled = inVisibility;
        textCriteriaLabel3.enabled = inVisibility;
        textCriteriaLabel4.enabled = inVisibility;

        textCriteriaValue1.enabled = inVisibility;
        textCriteriaValue2.enabled = inVisibility;
        textCriteriaValue3.enabled = inVisibility;
        textCriteriaValue4.enabled = inVisibility;

        for (int i = 0; i < imageStarRating.Length; i++)
        {
            imageStarRating[i].enabled = inVisibility;
        }
    }
}
