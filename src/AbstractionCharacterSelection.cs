/*
 * Runs a character selection menu. Each frame Update fades the menu and its team sub-window in or
 * out, and while the menu is open it reads D-pad, keyboard and face-button input and eases a
 * scrollbar toward the selected card. OpenMenu takes the starting selection from the game manager
 * and briefly locks both this menu's input and the player's. Left and right move the selection, B
 * backs out, Y toggles the team window, and A either steps the team window or commits the choice.
 * Committing writes the choice to the game manager, asks the fade manager to fade out, and loads
 * "loadNextScene" two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AbstractionCharacterSelection : MonoBehaviour
{
    public int currentSelection;
    public float contentAmount = 7.0f;
    public GameObject promptInputDPadMain;
    public GameObject promptInputDPadTeam1;
    public GameObject promptInputDPadTeam2;
    public Scrollbar scrollBar;

    /// <summary>
    /// Scrollbar distance for one selection step, equal to 1/contentAmount and set in Start.
    /// </summary>
    float stepFactor;
    /// <summary>
    /// Highest selection index, which is contentAmount rounded. With the default of 7 the selection
    /// runs 0..7, which is eight positions, so characterCardManagers and actorData need at least
    /// eight entries.
    /// </summary>
    int maxValue;

    public bool menuIsOpen;

    public CanvasGroup canvasGroup;

    public AbstractionControllableActor controllableActor;

    public AbstractionFadeTransitionManager fadeManager;

    AbstractionGameManager gameManager;

    AbstractionCore core;

    public GameObject[] characterCards;
    public AbstractionCharacterSelectionCard[] characterCardManagers;

    public GameObject inventoryObject;

    public AbstractionControllableActor[] actorData;

    public bool teamWindowOpen;
    public bool upgradingStats;
    public bool upgradeStatConfirmationWindowOpen;
    public CanvasGroup canvasGroupTeamWindow;
    public CanvasGroup canvasGroupStatConfirmWindow;
    /// <summary>
    /// Holds 0 until A is pressed once in the team window, then 1. ProcessVisibility uses it to
    /// choose which team D-pad prompt to show.
    /// </summary>
    int teamWindowMode;

    /// <summary>
    /// While this is true, ProcessInput returns at once. OpenMenu clears it after 0.75 s through
    /// ReleaseInputLock, and a commit sets it again and leaves it set until the scene changes.
    /// </summary>
    bool lockInput;

    int teamMember1;
    int teamMember2;

    ElrilioControlLayer controlLayer;

    private void ReleaseInputLock()
    {
        lockInput = false;
    }

    // Use this for initialization
    void Start()
    {
        // Update's scrollbar step depends on this value, which is only set here. A contentAmount
        // of 0 would make it infinite.
        stepFactor = 1.0f / contentAmount;
        maxValue = Mathf.RoundToInt(contentAmount);
        gameManager = AbstractionGameManager.Instance;
        core = AbstractionCore.Instance;
        controlLayer = gameManager.controlLayer;
    }

    // Update is called once per frame
    void Update()
    {
        ProcessVisibility();

        if (menuIsOpen)
        {
            ProcessInput();
            ProcessScrollbarPosition();
        }
    }

    /// <summary>
    /// Both branches reset the mode to 0, so the window always reopens at its first step.
    /// </summary>
    void SetTeamWindowVisibility(bool inVisibility)
    {
        if(inVisibility)
        {
            teamWindowMode = 0;
            teamWindowOpen = true;
        }

        else
        {
            teamWindowMode = 0;
          
            teamWindowOpen = false;
        }
    }

    public void OpenMenu(AbstractionControllableActor inControllableActor)
    {
        if (!menuIsOpen)
        {
            // The game manager's character ID is used directly to index the card arrays, so it
            // must already be a valid card index.
            currentSelection = gameManager.currentCharacterID;

            ManageCharacterCardVisibility(0);

            controllableActor = inControllableActor;
            menuIsOpen = true;
            inventoryObject.SetActive(false);
            teamWindowOpen = false;
            upgradeStatConfirmationWindowOpen = false;

            lockInput = true;
            // Invoke finds ReleaseInputLock by name, so renaming that method would stop the lock
            // from ever lifting.
            Invoke("ReleaseInputLock", 0.75f);

            if (controllableActor != null)
            {
                // Cancels any pending unlock on the player's behaviour, so it cannot re-enable the
                // player's controls while the menu is up.
                controllableActor.playerBehaviour.CancelInvoke("ReleaseInputLock");
                controllableActor.playerBehaviour.inputLock = true;
            }
        }
    }

    /// <summary>
    /// Gives control back to the player and shows the inventory again. The canvas itself fades out
    /// over the following frames in ProcessVisibility.
    /// </summary>
    void CloseMenu()
    {
        if (controllableActor != null)
        {
            controllableActor.playerBehaviour.inputLock = false;
        }

        inventoryObject.SetActive(true);
        menuIsOpen = false;
    }

    /// <summary>
    /// Alpha changes by 3 per second, so a full fade takes about a third of a second, and a panel
    /// is deactivated only once its alpha reaches 0. The team window fades out only while the main
    /// menu is open.
    /// </summary>
    void ProcessVisibility()
    {
        if (menuIsOpen)
        {
            if (!canvasGroup.gameObject.activeInHierarchy)
            {
                canvasGroup.gameObject.SetActive(true);
            }

            if (canvasGroup.alpha < 1.0f)
            {
                canvasGroup.alpha += 3.0f * Time.deltaTime;
            }

            if (teamWindowOpen)
            {
                if (!canvasGroupTeamWindow.gameObject.activeInHierarchy)
                {
                    canvasGroupTeamWindow.gameObject.SetActive(true);
                }

                if (canvasGroupTeamWindow.alpha < 1.0f)
                {
                    canvasGroupTeamWindow.alpha += 3.0f * Time.deltaTime;
                }

                if (promptInputDPadMain.activeInHierarchy)
                {
                    promptInputDPadMain.SetActive(false);
                }

                if (teamWindowMode == 0)
                {
                    if (!promptInputDPadTeam1.activeInHierarchy)
                    {
                        promptInputDPadTeam1.SetActive(true);
                    }

                    if (promptInputDPadTeam2.activeInHierarchy)
                    {
                        promptInputDPadTeam2.SetActive(false);
                    }
                }
                else
                {
                    if (promptInputDPadTeam1.activeInHierarchy)
                    {
                        promptInputDPadTeam1.SetActive(false);
                    }

                    if (!promptInputDPadTeam2.activeInHierarchy)
                    {
                        promptInputDPadTeam2.SetActive(true);
                    }
                }
            }
            else
            {
                if (!promptInputDPadMain.activeInHierarchy)
                {
                    promptInputDPadMain.SetActive(true);
                }

                if(canvasGroupTeamWindow.alpha > 0.0f)
                {
                    canvasGroupTeamWindow.alpha -= 3.0f * Time.deltaTime;

                    if (canvasGroupTeamWindow.alpha <= 0.0f && canvasGroupTeamWindow.gameObject.activeInHierarchy)
                    {
                        canvasGroupTeamWindow.gameObject.SetActive(false);
                    }
                }
            }
        }
        else if (canvasGroup.alpha > 0.0f)
        {
            canvasGroup.alpha -= 3.0f * Time.deltaTime;

            if (canvasGroup.alpha <= 0.0f && canvasGroup.gameObject.activeInHierarchy)
            {
                canvasGroup.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Left, Right, B, A and Y are checked in that order within one frame, so more than one of them
    /// can act in the same frame.
    /// </summary>
    void ProcessInput()
    {
        if (lockInput)
        {
            return;
        }

        if (controlLayer.buttonPressed.DPadLeft || Input.GetKeyDown("left"))
        {
            if (teamWindowOpen || upgradeStatConfirmationWindowOpen)
            {
                //It locks input while the window is up
            }
            else
            {
                // The selection is clamped to 0..maxValue. The cards are refreshed even when the
                // selection does not change.
                if (currentSelection > 0)
                {
                    currentSelection--;
                }

                ManageCharacterCardVisibility(-1);
            }
        }

        if (controlLayer.buttonPressed.DPadRight || Input.GetKeyDown("right"))
        {
            if (teamWindowOpen || upgradeStatConfirmationWindowOpen)
            {
                //It locks input while the window is up
            }
            else
            {
                if (currentSelection < maxValue)
                {
                    currentSelection++;
                }

                ManageCharacterCardVisibility(1);
            }
        }

        // B closes the team window first, does nothing while the stat confirmation is open, and
        // otherwise closes the menu.
        if (controlLayer.buttonPressed.B)
        {
            if (teamWindowOpen)
            {
                SetTeamWindowVisibility(false);
            }
            else if (upgradeStatConfirmationWindowOpen)
            {
                //do nothing
            }
            else
            {
                CloseMenu();
            }
        }

        if (controlLayer.buttonPressed.A)
        {
            if (teamWindowOpen)
            {
                if (teamWindowMode == 0)
                {
                    // The first A in the team window moves to mode 1, and a second A closes the
                    // window.
                    teamWindowMode = 1;
                }
                else if (teamWindowMode == 1)
                {
                    SetTeamWindowVisibility(false);
                }
            }

            else if (upgradeStatConfirmationWindowOpen)
            {
                //do nothing
            }

            else
            {
                if (fadeManager != null)
                {
                    fadeManager.TriggerFadeOut();
                }

                //configure game manager
                if (controllableActor != null)
                {
                    // CloseMenu is not called on this path, so the player's inputLock set in
                    // OpenMenu stays on and inventoryObject stays hidden through the transition.
                    controllableActor.ApplyCharacterDataToGameData();
                }
                gameManager.currentCharacterID = currentSelection;
                gameManager.nextRoomToLoad = "frontierFightersHub";
                gameManager.spawnPointID = 0;

                // Clearing menuIsOpen stops ProcessInput and fades the canvas out. lockInput stays
                // set, and the pending 0.75 s unlock is cancelled before ResetRoom is scheduled
                // two seconds later.
                menuIsOpen = false;
                lockInput = true;
                CancelInvoke("ReleaseInputLock");
                Invoke("ResetRoom", 2.0f);
            }

        }

        if (controlLayer.buttonPressed.Y)
        {
            SetTeamWindowVisibility(!teamWindowOpen);
        }

    }

    /// <summary>
    /// Hides every card's text, then shows the selected card with its stats from actorData, plus
    /// its immediate neighbours. The upper neighbour check uses characterCards.Length but indexes
    /// characterCardManagers, so the two arrays are expected to be the same length. Example:
    /// selection 0 shows cards 0 and 1, and selection 7 with eight cards shows cards 6 and 7.
    /// </summary>
    void ManageCharacterCardVisibility(int inDirection)
    {
        for(int i = 0; i < characterCardManagers.Length; i++)
        {
            characterCardManagers[i].SetTextVisibility(false);
        }

        characterCardManagers[currentSelection].SetTextVisibility(true);
        characterCardManagers[currentSelection].SetPlayerStats(actorData[currentSelection], currentSelection);

        if ((currentSelection - 1) >= 0)
        {
            characterCardManagers[currentSelection - 1].SetTextVisibility(true);
        }

        if ((currentSelection + 1) < characterCards.Length)
        {
            characterCardManagers[currentSelection + 1].SetTextVisibility(true);
        }
    }

    void ResetRoom()
    {
        SceneManager.LoadScene("loadNextScene");
    }

    /// <summary>
    /// Eases the scrollbar toward selection × stepFactor. With contentAmount 7, selection 3 targets
    /// about 0.43, and each frame covers a 4·deltaTime share of the remaining gap.
    /// </summary>
    void ProcessScrollbarPosition()
    {

        float factor = currentSelection;

        factor *= stepFactor;

        scrollBar.value = Mathf.Lerp(scrollBar.value, factor, 4.0f * Time.deltaTime);

    }
}
