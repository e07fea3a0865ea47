/*
 * Drives a fading mission selection menu: the D-pad moves across twenty mission columns, L and R
 * move across four difficulty rows, B closes the menu and A picks the mission room for the event
 * launcher. Update fades the canvas group every frame and, only while the menu is open, reads
 * input and eases the scrollbar toward the selected column. Each move refreshes the selected
 * card's name, location, four target values and star icons from the mission data array for the
 * current row. OpenMenu locks both this menu's input and the player actor's input, and CloseMenu
 * releases the actor.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractionEXModeMissionSelection : MonoBehaviour
{
    public AbstractionGameManager gameManager;
    public AbstractionCore core;

    public AbstractionEXMissionData[] missionDataEasy;
    public AbstractionEXMissionData[] missionDataNormal;
    public AbstractionEXMissionData[] missionDataHard;
    public AbstractionEXMissionData[] missionDataSpecial;
    /// <summary>
    /// Cards are indexed by column, and this array and the four mission data arrays each need an
    /// entry for every column from 0 to 19 that input can reach.
    /// </summary>
    public AbstractionEXMissionSelectionCard[] missionCard;

    private EventStartEXModeMission
        missionLauncher;

    public int selectedColumn;
    public int selectedRow;

    public float contentAmount = 20;
    /// <summary>
    /// Scrollbar value per column, 1 / contentAmount; with the default of 20, each column moves the
    /// bar by 0.05.
    /// </summary>
    private float stepFactor;
    private int maxValue;

    /// <summary>
    /// Set only by OpenMenu and CloseMenu; both the fade and the input handling follow it.
    /// </summary>
    public bool menuIsOpen;
    public CanvasGroup canvasGroup;
    public Scrollbar scrollBar;

    /// <summary>
    /// Mission column shared by the cards, the mission data arrays, the score arrays and the
    /// scrollbar.
    /// </summary>
    public int currentSelection;
    public AbstractionControllableActor controllableActor;
    public Text textDifficulty;

    /// <summary>
    /// Blocks ProcessInput for one second after OpenMenu, until the scheduled ReleaseInputLock
    /// clears it.
    /// </summary>
    private bool lockInput;
    
    private ElrilioControlLayer
        controlLayer;
    
    /// <summary>
    /// Called by name through Invoke from OpenMenu, so the method name must stay as it is.
    /// </summary>
    private void ReleaseInputLock()
    {
        lockInput = false;
    }

    private void Start()
    {
        // Get Component Instances.
        gameManager = AbstractionGameManager.Instance;
        core = AbstractionCore.Instance;

        // Calculating step percentage by dividing 1 by the Content Amount.
        stepFactor = 1.0f / contentAmount;

        missionLauncher = FindObjectOfType<EventStartEXModeMission>();

        // Restores the last mission and difficulty stored in the game manager; OpenMenu later
        // resets the column to 0 but keeps this row.
        currentSelection = gameManager.EXSelectedMissionID;
        selectedRow = gameManager.EXSelectedDifficulty;

        RefreshDifficultyText();

        // The control layer is read only once here, so the game manager must already hold it when
        // this Start runs.
        controlLayer = gameManager.controlLayer;
    }

    private void Update()
    {
        // Runs even while the menu is closed, so the fade-out can finish and deactivate the
        // canvas.
        ProcessVisibility();

        if (menuIsOpen)
        {
            ProcessInput();
            ProcessScrollbarPosition();
        }
    }

    private void ProcessVisibility()
    {
        if (menuIsOpen == true)
        {
            if (!canvasGroup.gameObject.activeInHierarchy)
            {
                canvasGroup.gameObject.SetActive(value: true);
            }

            if (canvasGroup.alpha < 1.0f)
            {
                // Fades in at 3 alpha units per second, so from fully hidden the menu is opaque
                // after about a third of a second, e.g. 20 frames at 60 fps.
                canvasGroup.alpha += 3.0f * Time.deltaTime;
            }
        }
        else
        {
            if (canvasGroup.alpha > 0.0f)
            {
                canvasGroup.alpha -= 3.0f * Time.deltaTime;


                // The object is deactivated on the frame alpha first reaches zero or below; after
                // that the outer check fails and nothing more runs.
                if (canvasGroup.alpha <= 0.0f && canvasGroup.gameObject.activeInHierarchy)
                {
                    canvasGroup.gameObject.SetActive(value: false);
                }
            }
        }
    }

    private void RefreshDifficultyText()
    {
        // Rows outside 0 to 3 leave the previous label unchanged.
        if (selectedRow == 0)
            textDifficulty.text = "HIKER";
        else if (selectedRow == 1)
            textDifficulty.text = "HUNTER";
        else if (selectedRow == 2)
            textDifficulty.text = "SURVIVOR";
        else if (selectedRow == 3)
            textDifficulty.text = "SPECIAL";
    }

    public void ProcessInput()
    {
        if (lockInput == true)
        {
            return;
        }

        // Each button is checked separately, so several presses in one frame all apply in this
        // order, and A then uses the row and column already changed above.
        if (controlLayer.buttonPressed.L)
        {
            // The row stays within 0 to 3, but the label and the card are refreshed even when the
            // row did not move.
            if(selectedRow > 0) selectedRow--;

            RefreshDifficultyText();
            SetMissionStatsText(inMissionCard: missionCard[currentSelection]);
        }

        if (controlLayer.buttonPressed.R)
        {
            if (selectedRow < 3) selectedRow++;

            RefreshDifficultyText();
            SetMissionStatsText(inMissionCard: missionCard[currentSelection]);
        }

        if (controlLayer.buttonPressed.DPadLeft)
        {
            if (currentSelection > 0) currentSelection--;

            ManageTicketVisibility(inDirection: -1);
            SetMissionStatsText(inMissionCard: missionCard[currentSelection]);
        }

        if (controlLayer.buttonPressed.DPadRight)
        {
            // 19 is the last column, matching twenty mission entries; pressing past either end
            // keeps the selection where it is.
            if (currentSelection < 19) currentSelection++;

            ManageTicketVisibility(inDirection: 1);
            SetMissionStatsText(inMissionCard: missionCard[currentSelection]);
        }

        if (controlLayer.buttonPressed.B)
        {
            CloseMenu();
        }

        if (controlLayer.buttonPressed.A)
        {
            // A sets only the launcher's room here; the mission targets are copied by
            // ApplyMissionDataToGameData.
            if (selectedRow == 0) missionLauncher.missionRoom = missionDataEasy[currentSelection].missionRoomName;
            if (selectedRow == 1) missionLauncher.missionRoom = missionDataNormal[currentSelection].missionRoomName;
            if (selectedRow == 2) missionLauncher.missionRoom = missionDataHard[currentSelection].missionRoomName;
            if (selectedRow == 3) missionLauncher.missionRoom = missionDataSpecial[currentSelection].missionRoomName;

            CloseMenu();
        }
    }

    private void ProcessScrollbarPosition()
    {
        // The target bar value is the column times stepFactor, e.g. column 10 with the default 20
        // columns gives 0.5.
        float lerpValue = currentSelection;
        lerpValue *= stepFactor;

        // Lerping by 4 * deltaTime closes about that fraction of the remaining gap each frame, so
        // the bar eases toward the target instead of jumping.
        scrollBar.value = Mathf.Lerp(a: scrollBar.value, b: lerpValue, t: 4.0f * Time.deltaTime);
    }

    public void OpenMenu(AbstractionControllableActor inControllableActor)
    {
        if (menuIsOpen == false)
        {
            // Opening always starts from the first column, whatever Start restored.
            currentSelection = 0;

            controllableActor = inControllableActor;
            menuIsOpen = true;
            lockInput = true;

            // The one-second input lock is counted from this call.
            Invoke(methodName: "ReleaseInputLock", time: 1.0f);

            if (controllableActor != null)
            {
                // Cancels any pending unlock on the player so it cannot lift the lock set on the
                // next line; only CloseMenu lifts it.
                controllableActor.playerBehaviour.CancelInvoke(methodName: "ReleaseInputLock");
                controllableActor.playerBehaviour.inputLock = true;
            }
        }
    }

    private void CloseMenu()
    {
        if (controllableActor != null)
        {
            // Only the actor's lock is cleared here; the fade-out runs in ProcessVisibility once
            // menuIsOpen is false.
            controllableActor.playerBehaviour.inputLock = false;
        }

        menuIsOpen = false;
    }

    /// <summary>
    /// Shows the text of the selected card and its direct neighbours and hides all other cards,
    /// e.g. column 0 shows cards 0 and 1, and column 5 shows cards 4, 5 and 6.
    /// </summary>
    private void ManageTicketVisibility(int inDirection)
    {
        // Turn all Missions Cards invisible.
        for (int i = 0; i < missionCard.Length; i++)
        {
            missionCard[i].SetTextVisibility(inVisibility: false);
        }

        // Turn Selected Card Visible.
        missionCard[currentSelection].SetTextVisibility(inVisibility: true);

        // These bounds checks keep the neighbours inside the card array at either end.
        if (currentSelection - 1 >= 0)
        {
            missionCard[currentSelection - 1].SetTextVisibility(inVisibility: true);
        }

        if (currentSelection + 1 < missionCard.Length)
        {
            missionCard[currentSelection + 1].SetTextVisibility(inVisibility: true);
        }
    }

    /// <summary>
    /// Fills the given card from the current row's mission data at the current column, then lights
    /// its stars from the matching score array.
    /// </summary>
    private void SetMissionStatsText(AbstractionEXMissionSelectionCard inMissionCard)
    {
        if (selectedRow == 0)
        {
            // Setting data on Mission Info UI.
            inMissionCard.textMissionName.text = missionDataEasy[currentSelection].missionName;
            inMissionCard.textMissionLocation.text = missionDataEasy[currentSelection].missionLocation;

            // Setting Mission Criteria UI Text.
            inMissionCard.textCriteriaValue1.text = missionDataEasy[currentSelection].missionTargetEnemyCount.ToString();
            inMissionCard.textCriteriaValue2.text = missionDataEasy[currentSelection].missionTargetMedallionsCount.ToString();
            inMissionCard.textCriteriaValue3.text = missionDataEasy[currentSelection].missionTargetSpecialAttackKOs.ToString();
            inMissionCard.textCriteriaValue4.text = missionDataEasy[currentSelection].missionTargetDamage.ToString();

            // Clearing Star Rank Icons.
            for (int i = 0; i < inMissionCard.imageStarRating.Length; i++)
            {
                inMissionCard.imageStarRating[i].enabled = false;

                // A score of s lights s - 1 stars, e.g. 4 lights stars 0 to 2.
                if (gameManager.EXEasyScore[currentSelection] - 1 > i)
                {
                    inMissionCard.imageStarRating[i].enabled = true;
                }
            }
        }
        else if (selectedRow == 1)
        {
            // Setting data on Mission Info UI.
            inMissionCard.textMissionName.text = missionDataNormal[currentSelection].missionName;
            inMissionCard.textMissionLocation.text = missionDataNormal[currentSelection].missionLocation;

            // Setting Mission Criteria UI Text.
            inMissionCard.textCriteriaValue1.text = missionDataNormal[currentSelection].missionTargetEnemyCount.ToString();
            inMissionCard.textCriteriaValue2.text = missionDataNormal[currentSelection].missionTargetMedallionsCount.ToString();
            inMissionCard.textCriteriaValue3.text = missionDataNormal[currentSelection].missionTargetSpecialAttackKOs.ToString();
            inMissionCard.textCriteriaValue4.text = missionDataNormal[currentSelection].missionTargetDamage.ToString();

            // Clearing Star Rank Icons.
            for (int i = 0; i < inMissionCard.imageStarRating.Length; i++)
            {
                inMissionCard.imageStarRating[i].enabled = false;

                if (gameManager.EXNormalScore[currentSelection] - 1 > i)
                {
                    inMissionCard.imageStarRating[i].enabled = true;
                }
            }
        }
        else if (selectedRow == 2)
        {
            // Setting data on Mission Info UI.
            inMissionCard.textMissionName.text = missionDataHard[currentSelection].missionName;
            inMissionCard.textMissionLocation.text = missionDataHard[currentSelection].missionLocation;

            // Setting Mission Criteria UI Text.
            inMissionCard.textCriteriaValue1.text = missionDataHard[currentSelection].missionTargetEnemyCount.ToString();
            inMissionCard.textCriteriaValue2.text = missionDataHard[currentSelection].missionTargetMedallionsCount.ToString();
            inMissionCard.textCriteriaValue3.text = missionDataHard[currentSelection].missionTargetSpecialAttackKOs.ToString();
            inMissionCard.textCriteriaValue4.text = missionDataHard[currentSelection].missionTargetDamage.ToString();

            // Clearing Star Rank Icons.
            for (int i = 0; i < inMissionCard.imageStarRating.Length; i++)
            {
                inMissionCard.imageStarRating[i].enabled = false;

                if (gameManager.EXHardScore[currentSelection] - 1 > i)
                {
                    inMissionCard.imageStarRating[i].enabled = true;
                }
            }
        }
        else if (selectedRow == 3)
        {
            // Setting data on Mission Info UI.
            inMissionCard.textMissionName.text = missionDataSpecial[currentSelection].missionName;
            inMissionCard.textMissionLocation.text = missionDataSpecial[currentSelection].missionLocation;

            // Setting Mission Criteria UI Text.
            inMissionCard.textCriteriaValue1.text = missionDataSpecial[currentSelection].missionTargetEnemyCount.ToString();
            inMissionCard.textCriteriaValue2.text = missionDataSpecial[currentSelection].missionTargetMedallionsCount.ToString();
            inMissionCard.textCriteriaValue3.text = missionDataSpecial[currentSelection].missionTargetSpecialAttackKOs.ToString();
            inMissionCard.textCriteriaValue4.text = missionDataSpecial[currentSelection].missionTargetDamage.ToString();

            // Clearing Star Rank Icons.
            for (int i = 0; i < inMissionCard.imageStarRating.Length; i++)
            {
                inMissionCard.imageStarRating[i].enabled = false;

                if (gameManager.EXSpecialScore[currentSelection] - 1 > i)
                {
                    inMissionCard.imageStarRating[i].enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Stores the selection in the game manager, so Start restores it next time, then copies the
    /// room name and the five mission values for the current row and column.
    /// </summary>
    public void ApplyMissionDataToGameData()
    {
        gameManager.EXSelectedMissionID = currentSelection;
        gameManager.EXSelectedDifficulty = selectedRow;

        if (selectedRow == 0)
        {
            missionLauncher.missionRoom = missionDataEasy[currentSelection].missionRoomName;
            gameManager.EXModeEnemyKOCountTarget = missionDataEasy[currentSelection].missionTargetEnemyCount;
            gameManager.EXModeMedallionsTarget = missionDataEasy[currentSelection].missionTargetMedallionsCount;
            gameManager.EXModeKOsBySpecialAttackTarget = missionDataEasy[currentSelection].missionTargetSpecialAttackKOs;
            gameManager.EXModeDamageTakenTarget = missionDataEasy[currentSelection].missionTargetDamage;
            // The KO target caps how many enemies the EX mode generator spawns in total, and this
            // maximum caps how many it allows at once.
            gameManager.EXModeMaximumEnemyCount = missionDataEasy[currentSelection].maximumEnemyCount;
        }
        if (selectedRow == 1)
        {
            missionLauncher.missionRoom = missionDataNormal[currentSelection].missionRoomName;
            gameManager.EXModeEnemyKOCountTarget = missionDataNormal[currentSelection].missionTargetEnemyCount;
            gameManager.EXModeMedallionsTarget = missionDataNormal[currentSelection].missionTargetMedallionsCount;
            gameManager.EXModeKOsBySpecialAttackTarget = missionDataNormal[currentSelection].missionTargetSpecialAttackKOs;
            gameManager.EXModeDamageTakenTarget = missionDataNormal[currentSelection].missionTargetDamage;
            gameManager.EXModeMaximumEnemyCount = missionDataNormal[currentSelection].maximumEnemyCount;
        }
        if (selectedRow == 2)
        {
            missionLauncher.missionRoom = missionDataHard[currentSelection].missionRoomName;
            gameManager.EXModeEnemyKOCountTarget = missionDataHard[currentSelection].missionTargetEnemyCount;
            gameManager.EXModeMedallionsTarget = missionDataHard[currentSelection].missionTargetMedallionsCount;
            gameManager.EXModeKOsBySpecialAttackTarget = missionDataHard[currentSelection].missionTargetSpecialAttackKOs;
            gameManager.EXModeDamageTakenTarget = missionDataHard[currentSelection].missionTargetDamage;
            gameManager.EXModeMaximumEnemyCount = missionDataHard[currentSelection].maximumEnemyCount;
        }
        if (selectedRow == 3)
        {
            missionLauncher.missionRoom = missionDataSpecial[currentSelection].missionRoomName;
            gameManager.EXModeEnemyKOCountTarget = missionDataSpecial[currentSelection].missionTargetEnemyCount;
            gameManager.EXModeMedallionsTarget = missionDataSpecial[currentSelection].missionTargetMedallionsCount;
            gameManager.EXModeKOsBySpecialAttackTarget = missionDataSpecial[currentSelection].missionTargetSpecialAttackKOs;
            gameManager.EXModeDamageTakenTarget = missionDataSpecial[currentSelection].missionTargetDamage;
            gameManager.EXModeMaximumEnemyCount = missionDataSpecial[currentSelection].maximumEnemyCount;
        }
    }
}
