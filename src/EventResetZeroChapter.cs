/*
 * Resets a chapter's progress flags while its referenced event is active. It turns eight named
 * switches off and sets gameItemPickupCondition entries 1 through 13 back to 0, undoing the pickup
 * markers set elsewhere. The reset repeats every frame for as long as eventCore.eventIsActivated
 * stays true, because this class never changes the event's state.
 */
using UnityEngine;

public class EventResetZeroChapter : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector rather than fetched from the same object.
    /// </summary>
    public AbstractionEventCore eventCore;

    private AbstractionGameManager gameManager;

    private void Start()
    {
        gameManager = AbstractionGameManager.Instance;
    }

    private void Update()
    {
        if (!eventCore.eventIsActivated)
        {
            return;
        }

        gameManager.SetSwitchStatusByName("startZeroChapterDialogue", inStatus: false);
        gameManager.SetSwitchStatusByName("ZCpickedUpHogansDrink", inStatus: false);
        gameManager.SetSwitchStatusByName("ZChouseBlackedOut", inStatus: false);
        gameManager.SetSwitchStatusByName("ZCgeneratorStarted", inStatus: false);
        gameManager.SetSwitchStatusByName("ZCfirstSighting", inStatus: false);
        gameManager.SetSwitchStatusByName("ZCsecondSighting", inStatus: false);
        gameManager.SetSwitchStatusByName("ZCgaveMysteriousCube", inStatus: false);
        gameManager.SetSwitchStatusByName("ZCtalkedAboutBud", inStatus: false);
        // Entry 0 is left unchanged.
        gameManager.gameItemPickupCondition[1] = 0;
        gameManager.gameItemPickupCondition[2] = 0;
        gameManager.gameItemPickupCondition[3] = 0;
        gameManager.gameItemPickupCondition[4] = 0;
        gameManager.gameItemPickupCondition[5] = 0;
        gameManager.gameItemPickupCondition[6] = 0;
        gameManager.gameItemPickupCondition[7] = 0;
        gameManager.gameItemPickupCondition[8] = 0;
        gameManager.gameItemPickupCondition[9] = 0;
        gameManager.gameItemPickupCondition[10] = 0;
        gameManager.gameItemPickupCondition[11] = 0;
        gameManager.gameItemPickupCondition[12] = 0;
        gameManager.gameItemPickupCondition[13] = 0;
    }
}
