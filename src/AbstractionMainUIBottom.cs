/*
 * Runs the player's inventory panel, with an optional storage box beside it. It draws the actor's
 * inventory and equipment from their parallel arrays, moves a selector over a three-column slot
 * grid, and turns pad, keyboard, touch and on-screen button input into using, equipping, moving,
 * inspecting, discarding and exchanging items. Each frame, Update stops early when paused or
 * grappling, otherwise running ProcessTouchInput before ProcessInput. The selectionMode and
 * storageSwitchMode fields decide what A and B mean, while the selected and locked row, column and
 * slot fields keep the cursor and a move's source across frames. Every change writes to actor or
 * game manager arrays, then triggers a redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbstractionMainUIBottom : MonoBehaviour {

    public int targetPlayerID;

    /// <summary>
    /// Highlight over the current grid slot. RefreshSelectorCursorPosition copies the chosen slot's
    /// position and rotation onto it, and shows it only while menuOpen is true.
    /// </summary>
    public RectTransform selectorCursor;
    /// <summary>
    /// Second highlight, for the action list or, in selectionMode 2, for the sub/emergency equip
    /// choices. RefreshActionSelectorCursorPosition places it, and CloseActions hides it.
    /// </summary>
    public RectTransform selectorCursorAction;
    /// <summary>
    /// Storage box view. This class writes its scrollOffset, reads its rectTransformSlots to place
    /// the cursor on the storage side, and calls its RefreshStorageDisplayData after every exchange
    /// and every cursor move while storage is open.
    /// </summary>
    public AbstractionInventoryStorage storage;

    /// <summary>
    /// One button per inventory slot, indexed by slot number. RefreshInventoryDisplayData activates
    /// those below the actor's calculated inventory size and deactivates the rest. The array's
    /// length is also the bound of the loop that reads itemInInventoryID, so the actor arrays need
    /// at least that many entries.
    /// </summary>
    public UnityEngine.GameObject[] inventoryButton;

    [Header("Inventory")]

    public AbstractionInventorySlot[] inventorySlots;
    /// <summary>
    /// Cursor anchors for the inventory grid, indexed by slot number 0 to 14, where the slot is row
    /// * 3 + column. For example, row 2, column 1 is slot 7.
    /// </summary>
    public RectTransform[] inventoryRectTransforms;

    [Header("Storage")]

    public AbstractionInventorySlot[] storageSlots;
    public RectTransform[] storageRectTransforms;
    public RectTransform rectTransformStorageItems;
    public float targetInventoryScrollBarValue;
    public float[] presetInventoryScrollBarValues;
    public int currentInventoryScrollValue;

    /// <summary>
    /// Mode 1 is entered through OpenActionMenu, and mode 2 through the secondary-weapon Use action
    /// or the equip buttons. Mode 3 comes from the Move action and mode 4 from SetDescriptionText.
    /// B steps back one level, and most finished actions return to 0. Only modes 0 and 3 let the
    /// D-pad move the grid cursor.
    /// </summary>
    int selectionMode = 0;   //0 - Normal, 1 - Item Selected, 2 - Select Equipment Slot, 3 - Exchange Target, 4 - description view

    [Header("Buttons")]
    public GameObject[] actionButtons;
    public RectTransform[] actionRectTransforms;
    /// <summary>
    /// Anchors for the two equip choices, indexed by selectEquipMode.
    /// </summary>
    public RectTransform[] selectEquipOptionsRectTransforms;

    /// <summary>
    /// In selectionMode 2, an A press equips the locked slot to the sub slot when this is 0, or to
    /// the emergency slot when it is 1. D-pad up/down keeps it within 0..1.
    /// </summary>
    int selectEquipMode = 0;
    public GameObject actionButton;
    public GameObject selectEquipOptionsButton;
    public Text primaryActionText;

    /// <summary>
    /// Widgets for the actor's main, sub and emergency equipment. Each mirrors the inventory slot
    /// named by the matching equip*SlotID on the actor, where -1 means nothing is equipped.
    /// </summary>
    public AbstractionInventorySlot equipMainSlot, equipSecondSlot, equipEmergencySlot;

    /// <summary>
    /// While false, ProcessInput runs only the quick-equip D-pad shortcuts, and a tapped or pressed
    /// slot quick-equips instead of being selected. Only OpenCloseItemMenu toggles it.
    /// </summary>
    public bool menuOpen = false;
    int selectedAction = 0;  // 0 - Use, 1 - move, 2 - Check, 3 - Discard
    /// <summary>
    /// Cursor position in the inventory grid. The row runs 0..4 and the column 0..2, and
    /// RefreshSelectorCursorPosition derives selectedInventorySlot from them.
    /// </summary>
    int selectedInventoryRow = 0;
    int selectedInventoryColumn = 0;
    int selectedInventorySlot = 0;

    /// <summary>
    /// Source of a move or exchange, and the slot that the action menu's Use, Discard and equip
    /// steps act on. It is captured when an item is opened or an exchange begins, so later cursor
    /// movement does not change which item is affected.
    /// </summary>
    int lockedInInventoryRow = 0;
    int lockedInInventoryColumn = 0;
    int lockedInInventorySlot = 0;

    /// <summary>
    /// Cursor position in the storage grid. The row runs 0..22 and the column 0..2, giving storage
    /// slots 0 to 68 as row * 3 + column.
    /// </summary>
    int selectedStorageRow = 0;
    int selectedStorageColumn = 0;
    int selectedStorageSlot = 0;

    /// <summary>
    /// Storage slot an exchange started from (storageSwitchMode 2). It is read when the second slot
    /// is chosen, by A or by a tap.
    /// </summary>
    int lockedStorageRow = 0;
    int lockedStorageColumn = 0;
    int lockedStorageSlot = 0;

    /// <summary>
    /// Player actor whose inventory arrays this panel reads and edits. InitializeData fetches it
    /// from the game manager, and Update fetches it again for as long as it is still null.
    /// </summary>
    AbstractionControllableActor controllableActor;
    AbstractionGameManager gameManager;

    AbstractionCore core;
    public Text textCondition;
    public Text textCharacterName;
    public Text textRadiationWarning;
    public GameObject radiationIndicator;
    public GameObject descriptionWindow;
    public Text textItemDescription;
    public Text textConditionCurrent;

    /// <summary>
    /// Scratch database entry, used only while drawing slots in RefreshInventoryDisplayData.
    /// </summary>
    DatabaseAbstractionInventoryItem targetItem;
    /// <summary>
    /// Database entry the action menu acts on. OpenActionMenu, OpenWeaponCustomizer and
    /// QuickChangeEquipment set it, and its itemType decides what the Use action does in
    /// selectionMode 1.
    /// </summary>
    DatabaseAbstractionInventoryItem selectedItem;

    public Image lifebarFrame;
    public Image lifebarFill;

    public Camera touchCamera;

    /// <summary>
    /// When true, A presses and taps start and finish exchanges instead of opening the action menu.
    /// OpenActionMenu clears it, and closing the menu through OpenCloseItemMenu closes the storage
    /// view as well.
    /// </summary>
    public bool storageIsOpen = false;
    public bool weaponCustomizerOpen = false;

    public int currentSelectionSide = 0;   //0: Inventory selected, 1 Storage selected
    public int storageSwitchMode = 0;       //0: No exchange [Enter button], 1: Began exchange from inventory, 2: Began exchange from storage

    /// <summary>
    /// Shown while an exchange waits for its second slot (storageSwitchMode 1 or 2). It is hidden
    /// when the exchange completes, is cancelled, or the menu is toggled.
    /// </summary>
    public GameObject movePrompt;
    public AbstractionWeaponCustomizer weaponCustomizer;
    public bool unlockPlayerWhenClosed = false;

    public GameObject pauseGraphic;
    public Text pauseText;

    /// <summary>
    /// Mirrors the player behaviour's inputLock each frame in Update.
    /// </summary>
    public GameObject inventoryLockedGraphic;

    int healthThresholdOK = 75;
    int healthThresholdInjured = 50;
    int healthThresholdCritical = 75;

    /// <summary>
    /// Set for 0.2 s after the menu opens. While true, ProcessInput returns at once, but touch
    /// input and the rest of Update still run.
    /// </summary>
    bool lockInput = false;
    /// <summary>
    /// Called only by name through Invoke in OpenCloseItemMenu, so renaming it breaks that string
    /// call.
    /// </summary>
    void ReleaseInputLock()
    {
        lockInput = false;
    }

    /// <summary>
    /// Provides the buttonPressed flags that ProcessInput reads. The on-screen buttons and the menu
    /// toggle also call its pushButtonA, pushButtonB and releaseButtonB.
    /// </summary>
    ElrilioControlLayer controlLayer;


    /// <summary>
    /// Caches the game manager and core singletons and the control layer, and hides the move
    /// prompt. Actor-dependent setup is deferred to InitializeData, which runs 0.1 s later through
    /// Invoke.
    /// </summary>
    void Start ()
    {
        gameManager = AbstractionGameManager.Instance;
        core = AbstractionCore.Instance;

        movePrompt.SetActive(false);

        Invoke("InitializeData", 0.1f);
        controlLayer = gameManager.controlLayer;
    }


    /// <summary>
    /// Fetches the player actor, and, if it exists, draws the inventory and clears empty equipment
    /// widgets. It then places the grid cursor, hides the action list and equip options, and
    /// registers this panel as the actor's uiBottom.
    /// </summary>
    void InitializeData()
    {
        controllableActor = gameManager.playerActor;

        if (controllableActor != null)
        {
            RefreshInventoryDisplayData();
            RefreshEquipmentData();
        }

        RefreshSelectorCursorPosition();
        CloseActions();

        selectEquipOptionsButton.SetActive(false);

        controllableActor.uiBottom = this;
    }



    /// <summary>
    /// Hides the action list and its cursor and puts the highlight back on action 0. selectionMode
    /// is left for the caller to set, so callers that leave the action menu also assign it.
    /// </summary>
    void CloseActions ()
    {
        actionButton.SetActive(false);
        selectorCursorAction.gameObject.SetActive(false);
        selectedAction = 0;
    }

    /// <summary>
    /// The four action buttons set selectedAction to the index their ProcessInput branch checks (0
    /// Use, 1 Move, 2 Check, 3 Discard), then call pushButtonA on the control layer. This puts the
    /// chosen index in place before the A press is handled.
    /// </summary>
    public void PressButtonEnter()
    {
        selectedAction = 0;
        controlLayer.pushButtonA();
    }

    public void PressButtonMove ()
    {
        selectedAction = 1;
        controlLayer.pushButtonA();
    }

    public void PressButtonCheck()
    {
        selectedAction = 2;
        controlLayer.pushButtonA();
    }

    public void PressButtonDiscard()
    {
        selectedAction = 3;
        controlLayer.pushButtonA();
    }

    /// <summary>
    /// Both equip buttons switch to selectionMode 2 with the target already chosen (0 sub, 1
    /// emergency) before pushing A. ProcessInput's mode-2 branch then equips the locked slot.
    /// </summary>
    public void PressButtonEquipSub()
    {
        selectionMode = 2;
        selectEquipMode = 0;
        controlLayer.pushButtonA();
    }


    public void PressButtonEquipEmergency()
    {
        selectionMode = 2;
        selectEquipMode = 1;
        controlLayer.pushButtonA();
    }

    /// <summary>
    /// Handles one mouse-button-down or tap per frame by raycasting from touchCamera. The hit
    /// collider's GameObject name is matched against the slot naming scheme. With storage open,
    /// taps run the two-step exchange; otherwise they select and open inventory slots, or
    /// quick-equip when the menu is closed.
    /// </summary>
    void ProcessTouchInput ()
    {
        //If mobile touch control available
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = touchCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (storageIsOpen)
                {
                    if (menuOpen)   //Make control fool proof
                    {
                        // The value -1 means the hit object matched no slot name. Only indices
                        // above -1 lead to any action.
                        int touchInventoryIndex = -1;
                        int touchedSide = 0;  //0 is for inventory        1 is for storage

                        // Only the exact names inventorySlot0 to inventorySlot14 set an index; any
                        // other name containing inventorySlot leaves -1. The same variable holds
                        // the storage index below, and touchedSide records which grid it belongs
                        // to.
                        if (hit.transform.gameObject.name.Contains("inventorySlot"))
                        {
                            touchedSide = 0;
                            if (hit.transform.gameObject.name == "inventorySlot0")
                            {
                                touchInventoryIndex = 0;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot1")
                            {
                                touchInventoryIndex = 1;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot2")
                            {
                                touchInventoryIndex = 2;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot3")
                            {
                                touchInventoryIndex = 3;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot4")
                            {
                                touchInventoryIndex = 4;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot5")
                            {
                                touchInventoryIndex = 5;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot6")
                            {
                                touchInventoryIndex = 6;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot7")
                            {
                                touchInventoryIndex = 7;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot8")
                            {
                                touchInventoryIndex = 8;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot9")
                            {
                                touchInventoryIndex = 9;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot10")
                            {
                                touchInventoryIndex = 10;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot11")
                            {
                                touchInventoryIndex = 11;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot12")
                            {
                                touchInventoryIndex = 12;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot13")
                            {
                                touchInventoryIndex = 13;
                            }
                            if (hit.transform.gameObject.name == "inventorySlot14")
                            {
                                touchInventoryIndex = 14;
                            }
                        }

                        // Storage colliders are named storageSlot0 to storageSlot68, matching the
                        // 69 storage slots the cursor mapping covers.
                        if (hit.transform.gameObject.name.Contains("storageSlot"))
                        {
                            touchedSide = 1;

                            if (hit.transform.gameObject.name == "storageSlot0")
                            {
                                touchInventoryIndex = 0;
                            }
                            if (hit.transform.gameObject.name == "storageSlot1")
                            {
                                touchInventoryIndex = 1;
                            }
                            if (hit.transform.gameObject.name == "storageSlot2")
                            {
                                touchInventoryIndex = 2;
                            }
                            if (hit.transform.gameObject.name == "storageSlot3")
                            {
                                touchInventoryIndex = 3;
                            }
                            if (hit.transform.gameObject.name == "storageSlot4")
                            {
                                touchInventoryIndex = 4;
                            }
                            if (hit.transform.gameObject.name == "storageSlot5")
                            {
                                touchInventoryIndex = 5;
                            }
                            if (hit.transform.gameObject.name == "storageSlot6")
                            {
                                touchInventoryIndex = 6;
                            }
                            if (hit.transform.gameObject.name == "storageSlot7")
                            {
                                touchInventoryIndex = 7;
                            }
                            if (hit.transform.gameObject.name == "storageSlot8")
                            {
                                touchInventoryIndex = 8;
                            }
                            if (hit.transform.gameObject.name == "storageSlot9")
                            {
                                touchInventoryIndex = 9;
                            }
                            if (hit.transform.gameObject.name == "storageSlot10")
                            {
                                touchInventoryIndex = 10;
                            }
                            if (hit.transform.gameObject.name == "storageSlot11")
                            {
                                touchInventoryIndex = 11;
                            }
                            if (hit.transform.gameObject.name == "storageSlot12")
                            {
                                touchInventoryIndex = 12;
                            }
                            if (hit.transform.gameObject.name == "storageSlot13")
                            {
                                touchInventoryIndex = 13;
                            }
                            if (hit.transform.gameObject.name == "storageSlot14")
                            {
                                touchInventoryIndex = 14;
                            }
                            if (hit.transform.gameObject.name == "storageSlot15")
                            {
                                touchInventoryIndex = 15;
                            }
                            if (hit.transform.gameObject.name == "storageSlot16")
                            {
                                touchInventoryIndex = 16;
                            }
                            if (hit.transform.gameObject.name == "storageSlot17")
                            {
                                touchInventoryIndex = 17;
                            }
                            if (hit.transform.gameObject.name == "storageSlot18")
                            {
                                touchInventoryIndex = 18;
                            }
                            if (hit.transform.gameObject.name == "storageSlot19")
                            {
                                touchInventoryIndex = 19;
                            }
                            if (hit.transform.gameObject.name == "storageSlot20")
                            {
                                touchInventoryIndex = 20;
                            }
                            if (hit.transform.gameObject.name == "storageSlot21")
                            {
                                touchInventoryIndex = 21;
                            }
                            if (hit.transform.gameObject.name == "storageSlot22")
                            {
                                touchInventoryIndex = 22;
                            }
                            if (hit.transform.gameObject.name == "storageSlot23")
                            {
                                touchInventoryIndex = 23;
                            }
                            if (hit.transform.gameObject.name == "storageSlot24")
                            {
                                touchInventoryIndex = 24;
                            }
                            if (hit.transform.gameObject.name == "storageSlot25")
                            {
                                touchInventoryIndex = 25;
                            }
                            if (hit.transform.gameObject.name == "storageSlot26")
                            {
                                touchInventoryIndex = 26;
                            }
                            if (hit.transform.gameObject.name == "storageSlot27")
                            {
                                touchInventoryIndex = 27;
                            }
                            if (hit.transform.gameObject.name == "storageSlot28")
                            {
                                touchInventoryIndex = 28;
                            }
                            if (hit.transform.gameObject.name == "storageSlot29")
                            {
                                touchInventoryIndex = 29;
                            }
                            if (hit.transform.gameObject.name == "storageSlot30")
                            {
                                touchInventoryIndex = 30;
                            }
                            if (hit.transform.gameObject.name == "storageSlot31")
                            {
                                touchInventoryIndex = 31;
                            }
                            if (hit.transform.gameObject.name == "storageSlot32")
                            {
                                touchInventoryIndex = 32;
                            }
                            if (hit.transform.gameObject.name == "storageSlot33")
                            {
                                touchInventoryIndex = 33;
                            }
                            if (hit.transform.gameObject.name == "storageSlot34")
                            {
                                touchInventoryIndex = 34;
                            }
                            if (hit.transform.gameObject.name == "storageSlot35")
                            {
                                touchInventoryIndex = 35;
                            }
                            if (hit.transform.gameObject.name == "storageSlot36")
                            {
                                touchInventoryIndex = 36;
                            }
                            if (hit.transform.gameObject.name == "storageSlot37")
                            {
                                touchInventoryIndex = 37;
                            }
                            if (hit.transform.gameObject.name == "storageSlot38")
                            {
                                touchInventoryIndex = 38;
                            }
                            if (hit.transform.gameObject.name == "storageSlot39")
                            {
                                touchInventoryIndex = 39;
                            }
                            if (hit.transform.gameObject.name == "storageSlot40")
                            {
                                touchInventoryIndex = 40;
                            }
                            if (hit.transform.gameObject.name == "storageSlot41")
                            {
                                touchInventoryIndex = 41;
                            }
                            if (hit.transform.gameObject.name == "storageSlot42")
                            {
                                touchInventoryIndex = 42;
                            }
                            if (hit.transform.gameObject.name == "storageSlot43")
                            {
                                touchInventoryIndex = 43;
                            }
                            if (hit.transform.gameObject.name == "storageSlot44")
                            {
                                touchInventoryIndex = 44;
                            }
                            if (hit.transform.gameObject.name == "storageSlot45")
                            {
                                touchInventoryIndex = 45;
                            }
                            if (hit.transform.gameObject.name == "storageSlot46")
                            {
                                touchInventoryIndex = 46;
                            }
                            if (hit.transform.gameObject.name == "storageSlot47")
                            {
                                touchInventoryIndex = 47;
                            }
                            if (hit.transform.gameObject.name == "storageSlot48")
                            {
                                touchInventoryIndex = 48;
                            }
                            if (hit.transform.gameObject.name == "storageSlot49")
                            {
                                touchInventoryIndex = 49;
                            }
                            if (hit.transform.gameObject.name == "storageSlot50")
                            {
                                touchInventoryIndex = 50;
                            }
                            if (hit.transform.gameObject.name == "storageSlot51")
                            {
                                touchInventoryIndex = 51;
                            }
                            if (hit.transform.gameObject.name == "storageSlot52")
                            {
                                touchInventoryIndex = 52;
                            }
                            if (hit.transform.gameObject.name == "storageSlot53")
                            {
                                touchInventoryIndex = 53;
                            }
                            if (hit.transform.gameObject.name == "storageSlot54")
                            {
                                touchInventoryIndex = 54;
                            }
                            if (hit.transform.gameObject.name == "storageSlot55")
                            {
                                touchInventoryIndex = 55;
                            }
                            if (hit.transform.gameObject.name == "storageSlot56")
                            {
                                touchInventoryIndex = 56;
                            }
                            if (hit.transform.gameObject.name == "storageSlot57")
                            {
                                touchInventoryIndex = 57;
                            }
                            if (hit.transform.gameObject.name == "storageSlot58")
                            {
                                touchInventoryIndex = 58;
                            }
                            if (hit.transform.gameObject.name == "storageSlot59")
                            {
                                touchInventoryIndex = 59;
                            }
                            if (hit.transform.gameObject.name == "storageSlot60")
                            {
                                touchInventoryIndex = 60;
                            }
                            if (hit.transform.gameObject.name == "storageSlot61")
                            {
                                touchInventoryIndex = 61;
                            }
                            if (hit.transform.gameObject.name == "storageSlot62")
                            {
                                touchInventoryIndex = 62;
                            }
                            if (hit.transform.gameObject.name == "storageSlot63")
                            {
                                touchInventoryIndex = 63;
                            }
                            if (hit.transform.gameObject.name == "storageSlot64")
                            {
                                touchInventoryIndex = 64;
                            }
                            if (hit.transform.gameObject.name == "storageSlot65")
                            {
                                touchInventoryIndex = 65;
                            }
                            if (hit.transform.gameObject.name == "storageSlot66")
                            {
                                touchInventoryIndex = 66;
                            }
                            if (hit.transform.gameObject.name == "storageSlot67")
                            {
                                touchInventoryIndex = 67;
                            }
                            if (hit.transform.gameObject.name == "storageSlot68")
                            {
                                touchInventoryIndex = 68;
                            }



                        }

                        if (touchInventoryIndex > -1)
                        {
                            // The first tap starts an exchange. It records which grid was touched
                            // and locks the touched slot as the source: inventory gives
                            // storageSwitchMode 1, storage gives mode 2. It then shows the move
                            // prompt and moves the cursor to the side that was touched.
                            if (storageSwitchMode == 0)
                            {
                                currentSelectionSide = touchedSide;

                                if (touchedSide == 0)
                                {
                                    storageSwitchMode = 1;
                                    lockedInInventorySlot = touchInventoryIndex;

                                }
                                else
                                {
                                    storageSwitchMode = 2;
                                    lockedStorageSlot = touchInventoryIndex;
                                }

                                movePrompt.SetActive(true);

                                RefreshSelectorCursorPosition();
                            }
                            else if (storageSwitchMode == 1)
                            {
                                // The second tap of an exchange that began in the inventory.
                                // Another inventory slot swaps within the inventory, while a
                                // storage slot exchanges the locked inventory item with that
                                // storage slot. The game mode chooses which storage arrays are
                                // used.
                                selectedInventorySlot = touchInventoryIndex;

                                if (touchedSide == 0) //Selected another slot on inventory side
                                {

                                    controllableActor.SwapInventorySpots(lockedInInventorySlot, selectedInventorySlot);
                                }
                                else //Exchanging inventory item to storage
                                {
                                    controllableActor.SwapInventoryToStorage(lockedInInventorySlot, touchInventoryIndex, gameManager.gameMode);


                                }

                                // After either second tap, the prompt is hidden and both grids are
                                // redrawn. Both modes are reset so the next tap starts a fresh
                                // exchange.
                                movePrompt.SetActive(false);

                                RefreshInventoryDisplayData();
                                storage.RefreshStorageDisplayData();

                                RefreshSelectorCursorPosition();

                                storageSwitchMode = 0;
                                selectionMode = 0;
                            }
                            else if (storageSwitchMode == 2)
                            {
                                // The second tap of an exchange that began in storage. An
                                // inventory slot exchanges with the locked storage slot, and
                                // another storage slot is swapped within the box by
                                // SwapStorageToStorage.
                                selectedInventorySlot = touchInventoryIndex;


                                if (touchedSide == 0) //Exchanging item on storage to existing inventory
                                {
                                    controllableActor.SwapInventoryToStorage(selectedInventorySlot, lockedStorageSlot, gameManager.gameMode);

                                }
                                else //Exchanging item to another slot on storage
                                {
                                    SwapStorageToStorage(lockedStorageSlot, touchInventoryIndex, gameManager.gameMode);

                                }

                                movePrompt.SetActive(false);

                                RefreshInventoryDisplayData();
                                storage.RefreshStorageDisplayData();

                                RefreshSelectorCursorPosition();

                                storageSwitchMode = 0;
                                selectionMode = 0;
                            }
                        }


                    }
                }
                else
                {
                    if (hit.transform.gameObject.name == "actionSlot0")  //action 1 should be selected: Use Item
                    {
                    }

                    if (hit.transform.gameObject.name == "actionSlot1")  //action 2 should be selected: Exchange Item
                    {
                    }

                    if (hit.transform.gameObject.name == "actionSlot2")  //action 3 should be selected: Check Item
                    {
                    }

                    if (hit.transform.gameObject.name == "actionSlot3")  //action 4 should be selected: Discard
                    {
                    }

                    // Without storage, only inventory slot names are parsed. The separate name
                    // checks for actionSlot0 to actionSlot3 above have no effect.
                    int touchInventoryIndex = -1;

                    if (hit.transform.gameObject.name.Contains("inventorySlot"))
                    {
                        if (hit.transform.gameObject.name == "inventorySlot0")
                        {
                            touchInventoryIndex = 0;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot1")
                        {
                            touchInventoryIndex = 1;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot2")
                        {
                            touchInventoryIndex = 2;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot3")
                        {
                            touchInventoryIndex = 3;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot4")
                        {
                            touchInventoryIndex = 4;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot5")
                        {
                            touchInventoryIndex = 5;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot6")
                        {
                            touchInventoryIndex = 6;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot7")
                        {
                            touchInventoryIndex = 7;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot8")
                        {
                            touchInventoryIndex = 8;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot9")
                        {
                            touchInventoryIndex = 9;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot10")
                        {
                            touchInventoryIndex = 10;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot11")
                        {
                            touchInventoryIndex = 11;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot12")
                        {
                            touchInventoryIndex = 12;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot13")
                        {
                            touchInventoryIndex = 13;
                        }
                        if (hit.transform.gameObject.name == "inventorySlot14")
                        {
                            touchInventoryIndex = 14;
                        }
                    }


                    if (menuOpen)   //Make control fool proof
                    {
                        if (touchInventoryIndex > -1)
                        {
                            // Row and column are set from the index as index / 3 and index % 3.
                            // For example, a tap on slot 10 gives row 3 and column 1. Taps in the
                            // other modes do not move the grid cursor.
                            if ((selectionMode == 0) || (selectionMode == 3))
                            {
                                if (selectionMode != 4)
                                {
                                    if (touchInventoryIndex == 0)
                                    {
                                        selectedInventoryRow = 0;
                                        selectedInventoryColumn = 0;
                                    }
                                    if (touchInventoryIndex == 1)
                                    {
                                        selectedInventoryRow = 0;
                                        selectedInventoryColumn = 1;
                                    }
                                    if (touchInventoryIndex == 2)
                                    {
                                        selectedInventoryRow = 0;
                                        selectedInventoryColumn = 2;
                                    }
                                    if (touchInventoryIndex == 3)
                                    {
                                        selectedInventoryRow = 1;
                                        selectedInventoryColumn = 0;
                                    }
                                    if (touchInventoryIndex == 4)
                                    {
                                        selectedInventoryRow = 1;
                                        selectedInventoryColumn = 1;
                                    }
                                    if (touchInventoryIndex == 5)
                                    {
                                        selectedInventoryRow = 1;
                                        selectedInventoryColumn = 2;
                                    }
                                    if (touchInventoryIndex == 6)
                                    {
                                        selectedInventoryRow = 2;
                                        selectedInventoryColumn = 0;
                                    }
                                    if (touchInventoryIndex == 7)
                                    {
                                        selectedInventoryRow = 2;
                                        selectedInventoryColumn = 1;
                                    }
                                    if (touchInventoryIndex == 8)
                                    {
                                        selectedInventoryRow = 2;
                                        selectedInventoryColumn = 2;
                                    }
                                    if (touchInventoryIndex == 9)
                                    {
                                        selectedInventoryRow = 3;
                                        selectedInventoryColumn = 0;
                                    }
                                    if (touchInventoryIndex == 10)
                                    {
                                        selectedInventoryRow = 3;
                                        selectedInventoryColumn = 1;
                                    }
                                    if (touchInventoryIndex == 11)
                                    {
                                        selectedInventoryRow = 3;
                                        selectedInventoryColumn = 2;
                                    }
                                    if (touchInventoryIndex == 12)
                                    {
                                        selectedInventoryRow = 4;
                                        selectedInventoryColumn = 0;
                                    }
                                    if (touchInventoryIndex == 13)
                                    {
                                        selectedInventoryRow = 4;
                                        selectedInventoryColumn = 1;
                                    }
                                    if (touchInventoryIndex == 14)
                                    {
                                        selectedInventoryRow = 4;
                                        selectedInventoryColumn = 2;
                                    } 
                              
                                }
                            }

                            // In normal mode, the touched slot becomes both the selection and the
                            // locked slot, so the action menu opened below refers to it.
                            if (selectionMode == 0)
                            {
                                RefreshSelectorCursorPosition();
                                lockedInInventorySlot = touchInventoryIndex;
                                selectedInventorySlot = touchInventoryIndex;

                            }
                            else if (selectionMode == 3)    //move and exchange selected first item
                            {
                                // In Move mode, the tap is the destination: the earlier locked
                                // slot swaps with the touched one. selectionMode returns to 0, so
                                // the check just below also opens the touched slot's menu.
                                RefreshSelectorCursorPosition();
                                selectedInventorySlot = touchInventoryIndex;
                                controllableActor.SwapInventorySpots(lockedInInventorySlot, selectedInventorySlot);
                                selectionMode = 0;
                                RefreshInventoryDisplayData();
                            }

                            // With the weapon customizer flagged open, a tap opens the customizer
                            // for the slot instead of the action menu.
                            if (selectionMode == 0)
                            {

                                if ((weaponCustomizer != null) && weaponCustomizerOpen)
                                {
                                    OpenWeaponCustomizer();
                                }
                                else
                                {
                                    OpenItemSlot();
                                }
                            }
                        }
                    }
                    else
                    {
                        // With the menu closed, tapping an occupied slot quick-equips or uses it.
                        // The non-zero check matters because QuickChangeEquipment looks the ID up
                        // in the item database.
                        if ((touchInventoryIndex > -1) && (controllableActor.itemInInventoryID[touchInventoryIndex] != 0))
                        {
                            QuickChangeEquipment(touchInventoryIndex);
                        }
                    }
                }
            }

            // Any click or tap, whether or not the ray hit something, dismisses an open
            // description and returns to the action list.
            if (selectionMode == 4) //read message
            {
                CloseDescription();
            }
        }
    }

    private void OnGUI()
    {
    }

    /// <summary>
    /// Keeps the pause graphic, the locked graphic and the life bar in step with game state, then
    /// processes input. Input is skipped while paused or while the player is grappling.
    /// </summary>
    void Update ()
    {
        // While paused, only the pause graphic is kept shown, and the early return skips all input
        // handling.
        if (gameManager.paused)
        {
            if (!pauseGraphic.activeInHierarchy)
            {
                pauseGraphic.SetActive(true);
            }

            return;
        }
        else
        {
            if (pauseGraphic.activeInHierarchy)
            {
                pauseGraphic.SetActive(false);
            }
        }

        // The actor may not exist when the scene starts, so it is looked up each frame until
        // found. On the frame it is found, buttons whose index is below the calculated inventory
        // size are deactivated; RefreshInventoryDisplayData sets them again when it next runs.
        if (controllableActor == null)
        {
            controllableActor = gameManager.playerActor;

            if (controllableActor != null)
            {
                for (int i = 0; i < inventoryButton.Length; i ++)
                {
                    if (i < controllableActor.GetCalculatedInventorySize())
                    {
                        inventoryButton[i].SetActive(false);
                    }
                }

         }
        }

        if (controllableActor != null)
        {
            if (controllableActor.playerBehaviour.inputLock)
            {
                if (!inventoryLockedGraphic.activeInHierarchy)
                {
                    inventoryLockedGraphic.SetActive(true);
                }
            }
            else
            {
                if (inventoryLockedGraphic.activeInHierarchy)
                {
                    inventoryLockedGraphic.SetActive(false);
                }
            }



            // The casts to float avoid integer division. For example, 30 health of 120 fills the
            // bar to 0.25.
            lifebarFill.fillAmount = (float)controllableActor.currentHealth / controllableActor.maxHealth;

        }




        // While the player grapples, neither touch nor controller input reaches the inventory.
        if ((controllableActor != null) &&  (controllableActor.playerBehaviour.isGrappling))
        {
            return;
        }

        // Touch runs first, so state it changes, such as selectionMode or storageSwitchMode, is
        // already in effect when the same frame's controller input is read.
        ProcessTouchInput();
        ProcessInput();
	}
		

    /// <summary>
    /// In selectionMode 2 the action cursor sits on the sub/emergency choice for selectEquipMode;
    /// otherwise it sits on the action button at selectedAction. Both arrays need an entry for
    /// every index their modes can reach.
    /// </summary>
    void RefreshActionSelectorCursorPosition() //Must be dependent on action menu, and the type of item
    {
        if (selectionMode == 2)
        {
            selectorCursorAction.position = selectEquipOptionsRectTransforms[selectEquipMode].position;
        }
        else
        {
            selectorCursorAction.position = actionRectTransforms[selectedAction].position;
        }
    }

    /// <summary>
    /// Turns the current row and column into a slot index for the active side, then moves the grid
    /// cursor there. It also shows or hides the cursor according to menuOpen. Rows outside the
    /// handled range leave the previous slot index unchanged.
    /// </summary>
    void RefreshSelectorCursorPosition ()
    {
        if (currentSelectionSide == 0)
        {
            // The inventory slot is row * 3 + column. For example, column 0 at row 3 is slot 9,
            // and column 2 at row 4 is slot 14.
            if (selectedInventoryColumn == 0)
            {
                if (selectedInventoryRow == 0)
                {
                    selectedInventorySlot = 0;
                }
                if (selectedInventoryRow == 1)
                {
                    selectedInventorySlot = 3;
                }
                if (selectedInventoryRow == 2)
                {
                    selectedInventorySlot = 6;
                }
                if (selectedInventoryRow == 3)
                {
                    selectedInventorySlot = 9;
                }
                if (selectedInventoryRow == 4)
                {
                    selectedInventorySlot = 12;
                }
            }

            if (selectedInventoryColumn == 1)
            {
                if (selectedInventoryRow == 0)
                {
                    selectedInventorySlot = 1;
                }
                if (selectedInventoryRow == 1)
                {
                    selectedInventorySlot = 4;
                }
                if (selectedInventoryRow == 2)
                {
                    selectedInventorySlot = 7;
                }
                if (selectedInventoryRow == 3)
                {
                    selectedInventorySlot = 10;
                }
                if (selectedInventoryRow == 4)
                {
                    selectedInventorySlot = 13;
                }
            }

            if (selectedInventoryColumn == 2)
            {
                if (selectedInventoryRow == 0)
                {
                    selectedInventorySlot = 2;
                }
                if (selectedInventoryRow == 1)
                {
                    selectedInventorySlot = 5;
                }
                if (selectedInventoryRow == 2)
                {
                    selectedInventorySlot = 8;
                }
                if (selectedInventoryRow == 3)
                {
                    selectedInventorySlot = 11;
                }
                if (selectedInventoryRow == 4)
                {
                    selectedInventorySlot = 14;
                }
            }



            // The slot index is updated in every mode, but the cursor only moves in normal and
            // Move modes. In other modes it stays on the slot that opened the action menu.
            if ((selectionMode == 0) || (selectionMode == 3))
            {
                selectorCursor.position = inventoryRectTransforms[selectedInventorySlot].position;
                selectorCursor.rotation = inventoryRectTransforms[selectedInventorySlot].rotation;
            }
        }
        else if (currentSelectionSide == 1)
        {
            // The storage mapping has the same row * 3 + column layout over 23 rows. For example,
            // row 22, column 2 is slot 68, the last storage slot.
            if (selectedStorageColumn == 0)
            {
                if (selectedStorageRow == 0)
                {
                    selectedStorageSlot = 0;
                }
                if (selectedStorageRow == 1)
                {
                    selectedStorageSlot = 3;
                }
                if (selectedStorageRow == 2)
                {
                    selectedStorageSlot = 6;
                }
                if (selectedStorageRow == 3)
                {
                    selectedStorageSlot = 9;
                }
                if (selectedStorageRow == 4)
                {
                    selectedStorageSlot = 12;
                }
                if (selectedStorageRow == 5)
                {
                    selectedStorageSlot = 15;
                }
                if (selectedStorageRow == 6)
                {
                    selectedStorageSlot = 18;
                }
                if (selectedStorageRow == 7)
                {
                    selectedStorageSlot = 21;
                }
                if (selectedStorageRow == 8)
                {
                    selectedStorageSlot = 24;
                }
                if (selectedStorageRow == 9)
                {
                    selectedStorageSlot = 27;
                }
                if (selectedStorageRow == 10)
                {
                    selectedStorageSlot = 30;
                }
                if (selectedStorageRow == 11)
                {
                    selectedStorageSlot = 33;
                }
                if (selectedStorageRow == 12)
                {
                    selectedStorageSlot = 36;
                }
                if (selectedStorageRow == 13)
                {
                    selectedStorageSlot = 39;
                }
                if (selectedStorageRow == 14)
                {
                    selectedStorageSlot = 42;
                }
                if (selectedStorageRow == 15)
                {
                    selectedStorageSlot = 45;
                }
                if (selectedStorageRow == 16)
                {
                    selectedStorageSlot = 48;
                }
                if (selectedStorageRow == 17)
                {
                    selectedStorageSlot = 51;
                }
                if (selectedStorageRow == 18)
                {
                    selectedStorageSlot = 54;
                }
                if (selectedStorageRow == 19)
                {
                    selectedStorageSlot = 57;
                }
                if (selectedStorageRow == 20)
                {
                    selectedStorageSlot = 60;
                }
                if (selectedStorageRow == 21)
                {
                    selectedStorageSlot = 63;
                }
                if (selectedStorageRow == 22)
                {
                    selectedStorageSlot = 66;
                }
            }

            if (selectedStorageColumn == 1)
            {
                if (selectedStorageRow == 0)
                {
                    selectedStorageSlot = 1;
                }
                if (selectedStorageRow == 1)
                {
                    selectedStorageSlot = 4;
                }
                if (selectedStorageRow == 2)
                {
                    selectedStorageSlot = 7;
                }
                if (selectedStorageRow == 3)
                {
                    selectedStorageSlot = 10;
                }
                if (selectedStorageRow == 4)
                {
                    selectedStorageSlot = 13;
                }
                if (selectedStorageRow == 5)
                {
                    selectedStorageSlot = 16;
                }
                if (selectedStorageRow == 6)
                {
                    selectedStorageSlot = 19;
                }
                if (selectedStorageRow == 7)
                {
                    selectedStorageSlot = 22;
                }
                if (selectedStorageRow == 8)
                {
                    selectedStorageSlot = 25;
                }
                if (selectedStorageRow == 9)
                {
                    selectedStorageSlot = 28;
                }
                if (selectedStorageRow == 10)
                {
                    selectedStorageSlot = 31;
                }
                if (selectedStorageRow == 11)
                {
                    selectedStorageSlot = 34;
                }
                if (selectedStorageRow == 12)
                {
                    selectedStorageSlot = 37;
                }
                if (selectedStorageRow == 13)
                {
                    selectedStorageSlot = 40;
                }
                if (selectedStorageRow == 14)
                {
                    selectedStorageSlot = 43;
                }
                if (selectedStorageRow == 15)
                {
                    selectedStorageSlot = 46;
                }
                if (selectedStorageRow == 16)
                {
                    selectedStorageSlot = 49;
                }
                if (selectedStorageRow == 17)
                {
                    selectedStorageSlot = 52;
                }
                if (selectedStorageRow == 18)
                {
                    selectedStorageSlot = 55;
                }
                if (selectedStorageRow == 19)
                {
                    selectedStorageSlot = 58;
                }
                if (selectedStorageRow == 20)
                {
                    selectedStorageSlot = 61;
                }
                if (selectedStorageRow == 21)
                {
                    selectedStorageSlot = 64;
                }
                if (selectedStorageRow == 22)
                {
                    selectedStorageSlot = 67;
                }
            }

            if (selectedStorageColumn == 2)
            {
                if (selectedStorageRow == 0)
                {
                    selectedStorageSlot = 2;
                }
                if (selectedStorageRow == 1)
                {
                    selectedStorageSlot = 5;
                }
                if (selectedStorageRow == 2)
                {
                    selectedStorageSlot = 8;
                }
                if (selectedStorageRow == 3)
                {
                    selectedStorageSlot = 11;
                }
                if (selectedStorageRow == 4)
                {
                    selectedStorageSlot = 14;
                }
                if (selectedStorageRow == 5)
                {
                    selectedStorageSlot = 17;
                }
                if (selectedStorageRow == 6)
                {
                    selectedStorageSlot = 20;
                }
                if (selectedStorageRow == 7)
                {
                    selectedStorageSlot = 23;
                }
                if (selectedStorageRow == 8)
                {
                    selectedStorageSlot = 26;
                }
                if (selectedStorageRow == 9)
                {
                    selectedStorageSlot = 29;
                }
                if (selectedStorageRow == 10)
                {
                    selectedStorageSlot = 32;
                }
                if (selectedStorageRow == 11)
                {
                    selectedStorageSlot = 35;
                }
                if (selectedStorageRow == 12)
                {
                    selectedStorageSlot = 38;
                }
                if (selectedStorageRow == 13)
                {
                    selectedStorageSlot = 41;
                }
                if (selectedStorageRow == 14)
                {
                    selectedStorageSlot = 44;
                }
                if (selectedStorageRow == 15)
                {
                    selectedStorageSlot = 47;
                }
                if (selectedStorageRow == 16)
                {
                    selectedStorageSlot = 50;
                }
                if (selectedStorageRow == 17)
                {
                    selectedStorageSlot = 53;
                }
                if (selectedStorageRow == 18)
                {
                    selectedStorageSlot = 56;
                }
                if (selectedStorageRow == 19)
                {
                    selectedStorageSlot = 59;
                }
                if (selectedStorageRow == 20)
                {
                    selectedStorageSlot = 62;
                }
                if (selectedStorageRow == 21)
                {
                    selectedStorageSlot = 65;
                }
                if (selectedStorageRow == 22)
                {
                    selectedStorageSlot = 68;
                }
            }

            if ((selectionMode == 0) || (selectionMode == 3))
            {
                // Storage-side placement reads the storage view's own slot anchors.
                // rectTransformSlots needs an entry for every slot index up to 68.
                selectorCursor.position = storage.rectTransformSlots[selectedStorageSlot].position;
                selectorCursor.rotation = storage.rectTransformSlots[selectedStorageSlot].rotation;
            }
        }

        if (menuOpen)
        {
            selectorCursor.gameObject.SetActive(true);
        }
        else
        {
            selectorCursor.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws every inventory slot widget and the three equipment widgets from the actor's arrays.
    /// Buttons are enabled or disabled against the calculated inventory size. It returns without
    /// doing anything when no actor is known yet.
    /// </summary>
    public void RefreshInventoryDisplayData ()
    {
        if (controllableActor == null)
        {
            return;
        }

        for (int i = 0; i < inventoryButton.Length; i++)
        {
            if (i < controllableActor.GetCalculatedInventorySize())
            {
                inventoryButton[i].SetActive(true);
            }

            // An item ID of 0 marks an empty slot. Any other ID is used directly as an index into
            // core.databaseItems.
            if (controllableActor.itemInInventoryID[i] == 0)
            {
                inventorySlots[i].ClearContents();
            }
            else
            {
                targetItem = core.databaseItems[controllableActor.itemInInventoryID[i]];

                bool displayItemQuantityCondition = false;

                // Quantity is shown only for consumables, main weapons and ammunition. Other
                // categories draw just the sprite.
                if ((targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Consumable) ||
                    (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.MainWeapon) ||
                    (targetItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Ammunition))
                {
                    displayItemQuantityCondition = true;
                }

                inventorySlots[i].SetNewContents(targetItem.itemSprite, controllableActor.itemInInventoryQuantity[i], displayItemQuantityCondition);
            }

            // Slots at or beyond the calculated inventory size are hidden after being drawn. With
            // size 12, for example, buttons 12 to 14 are deactivated.
            if (i >= controllableActor.GetCalculatedInventorySize())
            {
                inventoryButton[i].SetActive(false);
            }
        }

        //Update the main, secondary, and emergency slots

        equipMainSlot.ClearContents();

        // An equip slot ID of -1 means nothing is equipped there, and an empty inventory slot
        // behind it also leaves the widget clear. The main widget always shows a quantity.
        if (controllableActor.equipMainSlotID != -1 && controllableActor.itemInInventoryID[controllableActor.equipMainSlotID] != 0)
        {
            targetItem = core.databaseItems[controllableActor.itemInInventoryID[controllableActor.equipMainSlotID]];
            equipMainSlot.SetNewContents(targetItem.itemSprite, controllableActor.itemInInventoryQuantity[controllableActor.equipMainSlotID], true);
        }

        equipSecondSlot.ClearContents();

        // Sub and emergency widgets show the quantity only when it is above 1. A single grenade,
        // for example, shows just its sprite.
        if (controllableActor.equipSubSlotID != -1 && controllableActor.itemInInventoryID[controllableActor.equipSubSlotID] != 0)
        {
            targetItem = core.databaseItems[controllableActor.itemInInventoryID[controllableActor.equipSubSlotID]];
            equipSecondSlot.SetNewContents(targetItem.itemSprite, controllableActor.itemInInventoryQuantity[controllableActor.equipSubSlotID], (controllableActor.itemInInventoryQuantity[controllableActor.equipSubSlotID] > 1));
        }

        equipEmergencySlot.ClearContents();

        if (controllableActor.equipEmergencySlotID != -1 && controllableActor.itemInInventoryID[controllableActor.equipEmergencySlotID] != 0)
        {
            targetItem = core.databaseItems[controllableActor.itemInInventoryID[controllableActor.equipEmergencySlotID]];
            equipEmergencySlot.SetNewContents(targetItem.itemSprite, controllableActor.itemInInventoryQuantity[controllableActor.equipEmergencySlotID], (controllableActor.itemInInventoryQuantity[controllableActor.equipEmergencySlotID] > 1));
        }
    }

    /// <summary>
    /// Clears each equipment widget whose equip slot ID is -1. Widgets for equipped slots are left
    /// to RefreshInventoryDisplayData.
    /// </summary>
    void RefreshEquipmentData ()
    {

        if (controllableActor.equipMainSlotID == -1)
        {
            equipMainSlot.ClearContents();
        }
        else
        {
        }

        if (controllableActor.equipSubSlotID == -1)
        {
            equipSecondSlot.ClearContents();
        }
        else
        {
        }

        if (controllableActor.equipEmergencySlotID == -1)
        {
            equipEmergencySlot.ClearContents();
        }
        else
        {
        }
    }

    /// <summary>
    /// Handler for the on-screen slot buttons. With the menu closed, it quick-equips an occupied
    /// slot. In normal or Move mode, it moves the cursor to the slot and pushes A so ProcessInput
    /// acts on it as if selected by pad; other modes ignore it.
    /// </summary>
    public void PressInventoryButton (int inslot)
    {
        if (!menuOpen)
        {
            if (controllableActor.itemInInventoryID[inslot] != 0)
            {
                QuickChangeEquipment(inslot);
            }
        }
        else if ((selectionMode == 0) || (selectionMode == 3))
        {
            currentSelectionSide = 0;
            // Slot 7, for example, gives row 2 and column 1, which RefreshSelectorCursorPosition
            // maps back to slot 7.
            selectedInventoryRow = inslot / 3;
            selectedInventoryColumn = inslot % 3;
            RefreshSelectorCursorPosition();
            controlLayer.pushButtonA();
        }
    }

    /// <summary>
    /// Toggles the inventory menu. Both directions first reset the cursor to slot 0 on the
    /// inventory side, clear any pending exchange and scroll the storage to the top. selectionMode,
    /// lockedInInventorySlot and the locked storage fields are not reset here.
    /// </summary>
    public void OpenCloseItemMenu ()
    {
        movePrompt.SetActive(false);

        selectedAction = 0;
        selectedInventoryColumn = 0;
        selectedInventoryRow = 0;
        selectedInventorySlot = 0;

        currentSelectionSide = 0;

        lockedInInventoryRow = 0;
        lockedInInventoryColumn = 0;

        selectedStorageRow = 0;
        selectedStorageColumn = 0;

        storageSwitchMode = 0;

        storage.scrollOffset = 0;

        if (!menuOpen)
        {
            unlockPlayerWhenClosed = false;
            menuOpen = true;
            RefreshSelectorCursorPosition();
            CloseActions();

            // Blocks ProcessInput for 0.2 s, until the Invoke below calls ReleaseInputLock.
            lockInput = true;

            Invoke("ReleaseInputLock", 0.2f);
        }
        else
        {
            // Closing pushes B on the control layer and schedules releaseButtonB 0.2 s later by
            // name.
            controlLayer.pushButtonB();
            controlLayer.Invoke("releaseButtonB", 0.2f);

            menuOpen = false;
            RefreshSelectorCursorPosition();
            CloseActions();

            // Before the storage view closes, the actor writes its character data back to the game
            // data, so inventory changes made during exchanges are carried over.
            if ((storage != null) && (storageIsOpen == true))
            {
                if (controllableActor != null)
                {
                    controllableActor.ApplyCharacterDataToGameData();
                }

                storageIsOpen = false;
                storage.CloseMenu();
            }

            // Closing with the weapon customizer flagged clears the flag and frees the player's
            // input, cancelling any pending ReleaseInputLock so a later timer cannot fire against
            // the new state.
            if ((weaponCustomizerOpen) && (controllableActor != null))
            {
                weaponCustomizerOpen = false;
                controllableActor.playerBehaviour.inputLock = false;
                controllableActor.playerBehaviour.CancelInvoke("ReleaseInputLock");
            }
        }
    }

    /// <summary>
    /// Enters selectionMode 1 for the item with the given database ID. It shows the action list
    /// with Use highlighted, clears storageIsOpen, and stores the item as selectedItem for the
    /// actions that follow.
    /// </summary>
    void OpenActionMenu (int itemID)
    {

        selectedAction = 0;
        selectionMode = 1;

        actionButton.gameObject.SetActive(true);
        selectorCursorAction.gameObject.SetActive(true);
        RefreshActionSelectorCursorPosition();

        storageIsOpen = false;

        selectedItem = core.databaseItems[itemID];

        // Weapons and wearable items label the first action Equip and hide the fourth (Discard);
        // everything else shows Use and Discard. The D-pad cap in ProcessInput reads
        // actionButtons[3], so that entry and actionRectTransforms[3] need to be the same button
        // for the cap to follow this.
        if ((selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.MainWeapon) ||
            (selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.SecondaryWeapon) ||
            (selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.WearableItem))
        {
            primaryActionText.text = "Equip";
            actionRectTransforms[3].gameObject.SetActive(false);
        }
        else
        {
            primaryActionText.text = "Use";
            actionRectTransforms[3].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the description window in selectionMode 4 and hides the action list. CloseDescription,
    /// a B press or any click returns to mode 1.
    /// </summary>
    void SetDescriptionText(string inText)
    {
        selectionMode = 4;
        descriptionWindow.SetActive(true);
        textItemDescription.text = inText;
        CloseActions();
    }


    /// <summary>
    /// Locks the selected slot as the action target, then opens the action menu only if the slot
    /// holds an item. An empty slot leaves selectionMode at 0.
    /// </summary>
    void OpenItemSlot()
    {
        lockedInInventorySlot = selectedInventorySlot;

        if (controllableActor.itemInInventoryID[selectedInventorySlot] != 0)
        {
            OpenActionMenu(controllableActor.itemInInventoryID[selectedInventorySlot]);
            selectedAction = 0;
            RefreshActionSelectorCursorPosition();
        }
    }

    /// <summary>
    /// Opens the weapon customizer for the selected slot when it holds a main or secondary weapon;
    /// other items and empty slots do nothing.
    /// </summary>
    void OpenWeaponCustomizer()
    {
        RefreshSelectorCursorPosition();

        if (controllableActor.itemInInventoryID[selectedInventorySlot] > 0)
        {
            selectedItem = core.databaseItems[controllableActor.itemInInventoryID[selectedInventorySlot]];

            if ((selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.MainWeapon) ||
            (selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.SecondaryWeapon))
            {
                // The slot is saved first because OpenCloseItemMenu resets selectedInventorySlot
                // to 0. Since the menu is open whenever this runs, that call closes the menu and
                // clears weaponCustomizerOpen before the customizer opens.
                int customizerSlot = selectedInventorySlot;
                OpenCloseItemMenu();
                weaponCustomizer.OpenMenu(controllableActor);
                weaponCustomizer.SetInventorySlot(customizerSlot);
            }
            else
            {

            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Reads the control layer's button flags once per frame. With the menu open: A confirms
    /// according to storageSwitchMode and selectionMode, B steps back, and the D-pad moves
    /// whichever cursor the mode uses. With the menu closed, the D-pad quick-equips fixed slots.
    /// </summary>
    void ProcessInput()
    {
        if (lockInput)
        {
            return;
        }

        if (menuOpen)
        {
            if (controlLayer.buttonPressed.A)
            {


                // With no exchange pending, A's meaning depends on selectionMode. Normal mode
                // starts an exchange (storage open), opens the customizer (customizer flagged) or
                // opens the action menu.
                if (storageSwitchMode == 0)
                {
                    if (selectionMode == 0)
                    {
                        if (storageIsOpen)
                        {
                            // Starting from the inventory locks that slot and jumps the cursor to
                            // the storage grid. Starting from storage locks the storage slot and
                            // jumps to the inventory. The second A then lands on whichever side
                            // the cursor is on.
                            if (currentSelectionSide == 0)
                            {
                                storageSwitchMode = 1;
                                lockedInInventorySlot = selectedInventorySlot;
                                lockedInInventoryColumn = selectedInventoryColumn;
                                lockedInInventoryRow = selectedInventoryRow;
                                lockedInInventorySlot = selectedInventorySlot;

                                currentSelectionSide = 1;

                                RefreshSelectorCursorPosition();
                            }
                            else
                            {
                                storageSwitchMode = 2;
                                lockedStorageSlot = selectedStorageSlot;
                                lockedStorageColumn = selectedStorageColumn;
                                lockedStorageRow = selectedStorageRow;
                                lockedStorageSlot = selectedStorageSlot;


                                currentSelectionSide = 0;

                                RefreshSelectorCursorPosition();
                            }

                            movePrompt.SetActive(true);

                        }
                        else if ((weaponCustomizer != null) && weaponCustomizerOpen)
                        {
                            OpenWeaponCustomizer();
                        }
                        else
                        {
                            OpenItemSlot();
                        }

                    }
                    else if (selectionMode == 1)    //Action menu selection
                    {
                        // Use/Equip depends on the item type: key items are used, consumables are
                        // used with gesture 2, main weapons are equipped, and secondary weapons
                        // open the sub/emergency choice. Other types, such as wearable items, do
                        // nothing here.
                        if (selectedAction == 0)
                        {
                            // A key item is used but the action menu stays open, with
                            // selectionMode still 1.
                            if (selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.KeyItem)
                            {
                                controllableActor.UseKeyItem(lockedInInventorySlot);
                                RefreshInventoryDisplayData();
                            }
                            else if (selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Consumable)
                            {
                                controllableActor.UseItem(lockedInInventorySlot);
                                controllableActor.playerBehaviour.PerformGesture(2);
                                RefreshInventoryDisplayData();

                                CloseActions();
                                selectionMode = 0;
                                RefreshSelectorCursorPosition();
                            }
                            else if (selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.MainWeapon)
                            {
                                // Equipping a main weapon plays gesture 3 and locks player input
                                // for 0.45 s. The pending release is cancelled first, so repeated
                                // equips restart the full delay.
                                controllableActor.EquipWeaponMain(lockedInInventorySlot);
                                RefreshInventoryDisplayData();
                                CloseActions();
                                selectionMode = 0;
                                RefreshSelectorCursorPosition();
                                controllableActor.playerBehaviour.PerformGesture(3);
                                controllableActor.playerBehaviour.inputLock = true;
                                controllableActor.playerBehaviour.CancelInvoke("ReleaseInputLock");
                                controllableActor.playerBehaviour.Invoke("ReleaseInputLock", 0.45f);
                            }
                            else if (selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.SecondaryWeapon)
                            {
                                // Secondary weapons go to selectionMode 2 with the sub slot
                                // preselected. The action list is replaced by the equip choice
                                // list and its cursor.
                                selectEquipMode = 0;
                                selectedAction = 0;

                                RefreshInventoryDisplayData();
                                CloseActions();

                                selectEquipOptionsButton.SetActive(true);
                                selectorCursorAction.gameObject.SetActive(true);
                                selectionMode = 2;
                                RefreshSelectorCursorPosition();
                                RefreshActionSelectorCursorPosition();
                            }
                        }
                        else if (selectedAction == 1)   //move and exchange button pressed
                        {
                            // Move hides the actions and enters selectionMode 3. The grid cursor
                            // becomes free, and the next A swaps the locked slot with the selected
                            // one.
                            CloseActions();
                            selectionMode = 3;
                        }
                        else if (selectedAction == 2)   //open descripion
                        {
                            // An attached-skill value of 0 shows the item's own description. Any
                            // other value indexes core.databaseSkills, and that skill's name and
                            // description are shown on two lines.
                            if ((controllableActor.itemInInventoryAttachedSkill[selectedInventorySlot] == 0) &&
                                (controllableActor.itemInInventoryAttachedSkill[selectedInventorySlot] < core.databaseSkills.Length))
                            {
                                SetDescriptionText(selectedItem.itemDescription);
                            }
                            else
                            {
                                SetDescriptionText(core.databaseSkills[controllableActor.itemInInventoryAttachedSkill[selectedInventorySlot]].skillName + "\n" +
                                    core.databaseSkills[controllableActor.itemInInventoryAttachedSkill[selectedInventorySlot]].skillDescription);
                            }
                        }
                        else if (selectedAction == 3)
                        {
                            // Discard empties the locked slot by zeroing its ID and quantity in
                            // the actor's arrays; nothing else about the slot is changed.
                            controllableActor.itemInInventoryID[lockedInInventorySlot] = 0;
                            controllableActor.itemInInventoryQuantity[lockedInInventorySlot] = 0;
                            RefreshInventoryDisplayData();
                            CloseActions();
                            selectionMode = 0;
                            RefreshSelectorCursorPosition();
                        }
                        else if (selectedAction == 4)    //Close Descripion
                        {
                            selectionMode = 1;
                            descriptionWindow.SetActive(false);
                            textItemDescription.text = string.Empty;
                        }
                    }
                    else if (selectionMode == 2)    //Equip weapon to sub/emergency
                    {
                        // Confirms the sub/emergency choice for the locked slot. It plays gesture
                        // 3, locks player input for 0.45 s as with main weapons, and returns to
                        // normal mode.
                        if (selectEquipMode == 0)
                        {
                            controllableActor.EquipWeaponSub(lockedInInventorySlot);
                        }
                        else if (selectEquipMode == 1)
                        {
                            controllableActor.EquipWeaponEmergency(lockedInInventorySlot);
                        }

                        controllableActor.playerBehaviour.PerformGesture(3);
                        selectEquipOptionsButton.SetActive(false);
                        selectorCursorAction.gameObject.SetActive(false);
                        controllableActor.playerBehaviour.inputLock = true;
                        controllableActor.playerBehaviour.CancelInvoke("ReleaseInputLock");
                        controllableActor.playerBehaviour.Invoke("ReleaseInputLock", 0.45f);
                        selectionMode = 0;
                        RefreshInventoryDisplayData();

                    }
                    else if (selectionMode == 3)    //Finish swap
                    {
                        // Second A of a Move: the locked source slot swaps with the slot now under
                        // the cursor.
                        controllableActor.SwapInventorySpots(lockedInInventorySlot, selectedInventorySlot);
                        selectionMode = 0;
                        RefreshInventoryDisplayData();
                    }
                    else if (selectionMode == 4) //Close Descripion
                    {
                        CloseDescription();
                    }
                }
                else if (storageSwitchMode == 1)
                {

                    // Second A of an exchange that began in the inventory. If the cursor was moved
                    // back to the inventory, the two inventory slots swap; otherwise the locked
                    // inventory slot exchanges with the selected storage slot.
                    if (currentSelectionSide == 0) //If movement was crossing inventory to inventory
                    {
                        controllableActor.SwapInventorySpots(lockedInInventorySlot, selectedInventorySlot);


                    }
                    else //exchanging between inventory and storage
                    {
                        controllableActor.SwapInventoryToStorage(lockedInInventorySlot, selectedStorageSlot, gameManager.gameMode);


                    }

                    movePrompt.SetActive(false);

                    RefreshInventoryDisplayData();
                    storage.RefreshStorageDisplayData();

                    RefreshSelectorCursorPosition();

                    storageSwitchMode = 0;
                    selectionMode = 0;

                }
                else if (storageSwitchMode == 2)    //Exchanging inventory item to storage
                {

                    if (currentSelectionSide == 0) //Target Inventory ther is selected
                    {

                        // Second A of an exchange that began in storage. Choosing an inventory
                        // slot exchanges it with the locked storage slot, and choosing a storage
                        // slot swaps the two within the box.
                        controllableActor.SwapInventoryToStorage(selectedInventorySlot, lockedStorageSlot, gameManager.gameMode);
                    }
                    else //If Storage was selected
                    {
                        SwapStorageToStorage(lockedStorageSlot, selectedStorageSlot, gameManager.gameMode);
                    }

                    movePrompt.SetActive(false);

                    RefreshInventoryDisplayData();
                    storage.RefreshStorageDisplayData();

                    RefreshSelectorCursorPosition();

                    storageSwitchMode = 0;
                    selectionMode = 0;

                }

            }
            // The menuOpen check matters because the A branch can close the menu in the same
            // frame, through OpenWeaponCustomizer. A simultaneous B would otherwise toggle it open
            // again.
            if (controlLayer.buttonPressed.B && menuOpen)  //menu cancel interaction
            {
                

                // B steps back one level: normal mode closes the menu, the action list returns to
                // normal mode, and the equip choice returns to the action list. Move returns to
                // the action list, and the description returns to the action list with Check
                // highlighted.
                if (storageSwitchMode == 0)
                {
                    if (selectionMode == 0)
                    {
                        OpenCloseItemMenu();
                    }
                    else if (selectionMode == 1)
                    {
                        selectionMode = 0;
                        CloseActions();
                    }
                    else if (selectionMode == 2)
                    {
                        selectionMode = 1;
                        OpenActionMenu(controllableActor.itemInInventoryID[selectedInventorySlot]);
                        selectEquipOptionsButton.SetActive(false);
                    }
                    else if (selectionMode == 3)
                    {
                        selectionMode = 1;
                        actionButton.gameObject.SetActive(true);
                        selectorCursorAction.gameObject.SetActive(true);
                    }
                    else if (selectionMode == 4)
                    {
                        selectionMode = 1;
                        descriptionWindow.SetActive(false);
                        textItemDescription.text = string.Empty;

                        actionButton.gameObject.SetActive(true);
                        selectorCursorAction.gameObject.SetActive(true);
                        selectedAction = 2;
                        RefreshSelectorCursorPosition();
                    }
                }
                else
                {
                    // Cancelling an exchange puts the cursor back on the side the exchange started
                    // from, then clears the pending state.
                    if (storageSwitchMode == 1)
                    {
                        currentSelectionSide = 0;
                    }
                    else if (storageSwitchMode == 2)
                    {
                        currentSelectionSide = 1;
                    }

                    movePrompt.SetActive(false);
                    storageSwitchMode = 0;
                    RefreshSelectorCursorPosition();
                }
            }

            // Action-list navigation is clamped to 0..3. DPadDown also caps at 2 when the fourth
            // button is hidden, as it is for equipable items.
            if (selectionMode == 1)
            {

                bool isChanging = false;
                if ( controlLayer.buttonPressed.DPadUp)
                {
                    isChanging = true;
                    if (selectedAction > 0)
                    {
                        selectedAction--;
                    }
                }
                if ( controlLayer.buttonPressed.DPadDown)
                {
                    isChanging = true;
                    if (selectedAction < 3)
                    {
                        selectedAction++;
                    }

                    if ((selectedAction > 2) && (!actionButtons[3].activeInHierarchy))
                    {
                        selectedAction = 2;
                    }
                }
            
                if (isChanging)
                {
                    RefreshActionSelectorCursorPosition();
                }

            }
            else if (selectionMode == 2)    //Select Equip options
            {

                // The equip choice list has two entries, so selectEquipMode stays within 0..1.
                bool isChanging = false;
                if (controlLayer.buttonPressed.DPadUp)
                {
                    isChanging = true;
                    if (selectEquipMode > 0)
                    {
                        selectEquipMode--;
                    }
                }
                if (controlLayer.buttonPressed.DPadDown)
                {
                    isChanging = true;
                    if (selectEquipMode < 1)
                    {
                        selectEquipMode++;
                    }
                }

                if (isChanging)
                {
                    RefreshActionSelectorCursorPosition();
                }
            }

            // Grid navigation in normal and Move modes. Up/down changes the row and left/right the
            // column. Inventory rows are trimmed to the actor's calculated size, and storage rows
            // drive the storage scroll offset.
            if ((selectionMode == 0) || (selectionMode == 3))
            {
                bool isIndexChanged = false;

                if (controlLayer.buttonPressed.DPadUp)
                {
                    isIndexChanged = true;
                    if (currentSelectionSide == 0)
                    {
                        if (selectedInventoryRow > 0)
                        {
                            selectedInventoryRow--;
                        }
                    }
                    else if (currentSelectionSide == 1)
                    {
                        if (selectedStorageRow > 0)
                        {
                            selectedStorageRow--;
                        }

                        // Moving up keeps the storage scrolled so the row stays in view. For
                        // example, stepping up to row 7 sets scrollOffset to 3, and any row of 4
                        // or less resets it to 0.
                        if (selectedStorageRow - 4 < storage.scrollOffset + 5)
                        {
                            if (selectedStorageRow > 4)
                            {
                                storage.scrollOffset = selectedStorageRow - 4;
                            }
                            else
                            {
                                storage.scrollOffset = 0;
                            }
                        }
                    }



                }
                if (controlLayer.buttonPressed.DPadDown)
                {
                    isIndexChanged = true;
                    if (currentSelectionSide == 0)
                    {
                        if (selectedInventoryRow < 4)
                        {
                            selectedInventoryRow++;
                        }

                        // Down-moves into rows 2, 3 and 4 are undone when the inventory is smaller
                        // than 9, 12 and 15 slots. For example, with 8 slots, pressing down from
                        // row 1 lands on row 2 and is put back to row 1.
                        if (selectedInventoryRow == 2)
                        {
                            if (controllableActor.GetCalculatedInventorySize() < 9)
                            {
                                selectedInventoryRow = 1;
                            }
                        }

                        if (selectedInventoryRow == 3)
                        {
                            if (controllableActor.GetCalculatedInventorySize() < 12)
                            {
                                selectedInventoryRow = 2;
                            }
                        }

                        if (selectedInventoryRow == 4)
                        {
                            if (controllableActor.GetCalculatedInventorySize() < 15)
                            {
                                selectedInventoryRow = 3;
                            }
                        }

                    }
                    else if (currentSelectionSide == 1)
                    {
                        // In game mode 0, the last storage row comes from the item box length. For
                        // example, 45 entries allow rows 0..14. Other modes allow rows 0..22,
                        // which covers slots 0..68.
                        if (selectedStorageRow < (gameManager.gameMode == 0 ? gameManager.itemBoxItemID.Length / 3 - 1 : 22))
                        {
                            selectedStorageRow++;
                        }

                        // Moving down scrolls so the cursor row sits two below the top. For
                        // example, row 5 sets scrollOffset to 3, and rows 0..2 keep it at 0.
                        if (selectedStorageRow > 2)
                        {
                            //If scrollRow exceeds viewing area, scroll
                            storage.scrollOffset = selectedStorageRow - 2;
                        }
                        else
                        {
                            storage.scrollOffset = 0;
                        }
                    }

                }
                // DPadRight moves toward column 0 and DPadLeft toward column 2 on both grids.
                if (controlLayer.buttonPressed.DPadRight)
                {
                    isIndexChanged = true;

                    if (currentSelectionSide == 0)
                    {
                        if (selectedInventoryColumn > 0)
                        {
                            selectedInventoryColumn--;
                        }
                        else if (storageIsOpen && (currentSelectionSide == 1))
                        {
                            currentSelectionSide = 0;
                        }

                    }
                    else if (currentSelectionSide == 1)
                    {
                        if (selectedStorageColumn > 0)
                        {
                            selectedStorageColumn--;
                        }
                        else if (storageIsOpen && (currentSelectionSide == 1))
                        {
                            currentSelectionSide = 0;
                        }
                    }

                }
                if (controlLayer.buttonPressed.DPadLeft)
                {
                    isIndexChanged = true;
                    if (currentSelectionSide == 0)
                    {
                        if (selectedInventoryColumn < 2)
                        {
                            selectedInventoryColumn++;
                        }
                        else if (storageIsOpen && (currentSelectionSide == 0))
                        {
                            // On the inventory side, DPadLeft at column 2 with storage open hands
                            // the cursor to the storage grid. The storage row and column it lands
                            // on are the ones kept from before.
                            currentSelectionSide = 1;
                        }

                    }
                    else if (currentSelectionSide == 1)
                    {
                        if (selectedStorageColumn < 2)
                        {
                            selectedStorageColumn++;
                        }
                        else if (storageIsOpen && (currentSelectionSide == 0))
                        {
                            currentSelectionSide = 1;
                        }

                    }

                }




                //Checking for unoccoupied spots
                if (selectedInventoryRow == 2)
                {
                    // After any move, inventory positions past the calculated size are pulled
                    // back. Rows 2, 3 and 4 need sizes of at least 9, 10 and 13, and columns 1 and
                    // 2 within them need one and two more. For example, with 14 slots, row 4,
                    // column 2 falls back to column 1, which is slot 13.
                    if (controllableActor.GetCalculatedInventorySize() < 9)
                    {
                        selectedInventoryRow = 1;
                    }

                    if (selectedInventoryColumn == 1)
                    {
                        if (controllableActor.GetCalculatedInventorySize() < 8)
                        {
                            selectedInventoryColumn = 0;
                        }
                    }

                    if (selectedInventoryColumn == 2)
                    {
                        if (controllableActor.GetCalculatedInventorySize() < 9)
                        {
                            selectedInventoryColumn = 1;
                        }
                    }

                }

                if (selectedInventoryRow == 3)
                {
                    if (controllableActor.GetCalculatedInventorySize() < 10)
                    {
                        selectedInventoryRow = 2;
                    }

                    if (selectedInventoryColumn == 1)
                    {
                        if (controllableActor.GetCalculatedInventorySize() < 11)
                        {
                            selectedInventoryColumn = 0;
                        }
                    }

                    if (selectedInventoryColumn == 2)
                    {
                        if (controllableActor.GetCalculatedInventorySize() < 12)
                        {
                            selectedInventoryColumn = 1;
                        }
                    }
                }

                if (selectedInventoryRow == 4)
                {
                    if (controllableActor.GetCalculatedInventorySize() < 13)
                    {
                        selectedInventoryRow = 3;
                    }

                    if (selectedInventoryColumn == 1)
                    {
                        if (controllableActor.GetCalculatedInventorySize() < 14)
                        {
                            selectedInventoryColumn = 0;
                        }
                    }

                    if (selectedInventoryColumn == 2)
                    {
                        if (controllableActor.GetCalculatedInventorySize() < 15)
                        {
                            selectedInventoryColumn = 1;
                        }
                    }
                }

                // On the storage side the cursor is refreshed every frame in these modes, even
                // without movement. On the inventory side it is refreshed only after a D-pad
                // press.
                if ((isIndexChanged) || (currentSelectionSide == 1))
                {
                    RefreshSelectorCursorPosition();
                }

                // The storage view is redrawn after each D-pad press while open, so a new
                // scrollOffset takes effect.
                if (isIndexChanged && storageIsOpen)
                {
                    storage.RefreshStorageDisplayData();
                }
            }
        }
        else    //Secondary controls
        {
            // With the menu closed and player input not locked, the D-pad quick-equips fixed
            // inventory slots. Up (or the M key) uses slot 1, Down uses slot 7, Right uses slot 3
            // and Left uses slot 5. These are the four grid neighbours of slot 4.
            if (controllableActor != null && (!controllableActor.playerBehaviour.inputLock))
            {
                if (Input.GetKeyDown("m") ||
                    (controlLayer.buttonPressed.DPadUp))
                {
                    if (controllableActor.itemInInventoryID[1] != 0)
                    {
                        QuickChangeEquipment(1);
                    }
                }

                if (controlLayer.buttonPressed.DPadDown)
                {
                    if (controllableActor.itemInInventoryID[7] != 0)
                    {
                        QuickChangeEquipment(7);
                    }
                }

                if (controlLayer.buttonPressed.DPadRight)
                {
                    if (controllableActor.itemInInventoryID[3] != 0)
                    {
                        QuickChangeEquipment(3);
                    }
                }

                if (controlLayer.buttonPressed.DPadLeft)
                {
                    if (controllableActor.itemInInventoryID[5] != 0)
                    {
                        QuickChangeEquipment(5);
                    }
                }
            }

        }

    }

    /// <summary>
    /// Closes the description window and returns to the action list with Check highlighted. It
    /// serves both the A press in selectionMode 4 and any click or tap while a description is
    /// shown.
    /// </summary>
    public void CloseDescription ()
    {
        selectionMode = 1;
        descriptionWindow.SetActive(false);
        textItemDescription.text = string.Empty;

        actionButton.gameObject.SetActive(true);
        selectorCursorAction.gameObject.SetActive(true);
        selectedAction = 2;
        RefreshSelectorCursorPosition();
    }

    /// <summary>
    /// Uses or equips the item in a slot without opening the menu, unless player input or the gun
    /// is locked. Every branch that acts also clears aim. The caller needs to ensure the slot is
    /// occupied, since its ID indexes the item database.
    /// </summary>
    public void QuickChangeEquipment (int slotID)
    {
        if ((controllableActor.playerBehaviour.inputLock) || (controllableActor.playerBehaviour.gunLock))
        {
            return;
        }

        selectedItem = core.databaseItems[controllableActor.itemInInventoryID[slotID]];

        if (selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.KeyItem)
        {
            controllableActor.UseKeyItem(slotID);
            controllableActor.playerBehaviour.aim = false;
            RefreshInventoryDisplayData();
        }
        else if (selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.Consumable)
        {
            controllableActor.UseItem(slotID);
            controllableActor.playerBehaviour.aim = false;
            controllableActor.playerBehaviour.PerformGesture(2);
            RefreshInventoryDisplayData();
        }
        else if (selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.MainWeapon)
        {
            // A main weapon is equipped only if it is not already the main one, so repeated
            // presses do nothing.
            if (controllableActor.equipMainSlotID != slotID)
            {
                controllableActor.EquipWeaponMain(slotID);
                controllableActor.playerBehaviour.aim = false;
                RefreshInventoryDisplayData();
            }
        }
        else if (selectedItem.itemType == DatabaseAbstractionInventoryItem.itemCategory.SecondaryWeapon)
        {
            // Secondary weapons cycle. A weapon not in the sub slot is equipped as sub; a second
            // press, with it now in the sub slot, equips it as emergency unless it already is. For
            // example, slot 5: the first press gives sub 5, the next gives emergency 5.
            if (controllableActor.equipSubSlotID == slotID)
            {
                if (controllableActor.equipEmergencySlotID != slotID)
                {
                    controllableActor.EquipWeaponEmergency(slotID);
                    controllableActor.playerBehaviour.aim = false;
                    RefreshInventoryDisplayData();
                }
            }
            else
            {
                if (controllableActor.equipSubSlotID != slotID)
                {
                    controllableActor.EquipWeaponSub(slotID);
                    controllableActor.playerBehaviour.aim = false;
                    RefreshInventoryDisplayData();
                }
            }
        }

        // The panel is redrawn once more at the end, even when no branch changed anything.
        RefreshInventoryDisplayData();

    }

    /// <summary>
    /// Swaps two storage slots across all eight parallel arrays (ID, quantity and six level
    /// values), so an item's data stays together. storageMode 0 uses the item box arrays, 1 the EX
    /// arrays, and any other value changes nothing. Equal slot indices leave the data as it was.
    /// </summary>
    public void SwapStorageToStorage(int slot1, int slot2, int storageMode)
    { 
        int tempID, tempCount;
        int tempLevel1, tempLevel2, tempLevel3, tempLevel4, tempLevel5, tempLevel6;

        if (storageMode == 0)
        {
            // The first slot's values are held in locals before being overwritten by the second
            // slot's, then written into the second slot.
            tempID = gameManager.itemBoxItemID[slot1];
            tempCount = gameManager.itemBoxItemQuantity[slot1];

            tempLevel1 = gameManager.itemBoxItemLevel1[slot1];
            tempLevel2 = gameManager.itemBoxItemLevel2[slot1];
            tempLevel3 = gameManager.itemBoxItemLevel3[slot1];
            tempLevel4 = gameManager.itemBoxItemLevel4[slot1];
            tempLevel5 = gameManager.itemBoxItemLevel5[slot1];
            tempLevel6 = gameManager.itemBoxItemLevel6[slot1];

            //Set target slot 1 as target slot 2

            gameManager.itemBoxItemID[slot1] = gameManager.itemBoxItemID[slot2];
            gameManager.itemBoxItemQuantity[slot1] = gameManager.itemBoxItemQuantity[slot2];

            gameManager.itemBoxItemLevel1[slot1] = gameManager.itemBoxItemLevel1[slot2];
            gameManager.itemBoxItemLevel2[slot1] = gameManager.itemBoxItemLevel2[slot2];
            gameManager.itemBoxItemLevel3[slot1] = gameManager.itemBoxItemLevel3[slot2];
            gameManager.itemBoxItemLevel4[slot1] = gameManager.itemBoxItemLevel4[slot2];
            gameManager.itemBoxItemLevel5[slot1] = gameManager.itemBoxItemLevel5[slot2];
            gameManager.itemBoxItemLevel6[slot1] = gameManager.itemBoxItemLevel6[slot2];

            //Set target slot 2 back to target slot 1

            gameManager.itemBoxItemID[slot2] = tempID;
            gameManager.itemBoxItemQuantity[slot2] = tempCount;

            gameManager.itemBoxItemLevel1[slot2] = tempLevel1;
            gameManager.itemBoxItemLevel2[slot2] = tempLevel2;
            gameManager.itemBoxItemLevel3[slot2] = tempLevel3;
            gameManager.itemBoxItemLevel4[slot2] = tempLevel4;
            gameManager.itemBoxItemLevel5[slot2] = tempLevel5;
            gameManager.itemBoxItemLevel6[slot2] = tempLevel6;
        }
        else if (storageMode == 1)
        {
            // Same three-step swap on the EX arrays, which are used when the game mode passed in
            // is 1.
            tempID = gameManager.itemBoxEXItemID[slot1];
            tempCount = gameManager.itemBoxEXItemQuantity[slot1];

            tempLevel1 = gameManager.itemBoxEXItemLevel1[slot1];
            tempLevel2 = gameManager.itemBoxEXItemLevel2[slot1];
            tempLevel3 = gameManager.itemBoxEXItemLevel3[slot1];
            tempLevel4 = gameManager.itemBoxEXItemLevel4[slot1];
            tempLevel5 = gameManager.itemBoxEXItemLevel5[slot1];
            tempLevel6 = gameManager.itemBoxEXItemLevel6[slot1];

            //Set target slot 1 as target slot 2

            gameManager.itemBoxEXItemID[slot1] = gameManager.itemBoxEXItemID[slot2];
            gameManager.itemBoxEXItemQuantity[slot1] = gameManager.itemBoxEXItemQuantity[slot2];

            gameManager.itemBoxEXItemLevel1[slot1] = gameManager.itemBoxEXItemLevel1[slot2];
            gameManager.itemBoxEXItemLevel2[slot1] = gameManager.itemBoxEXItemLevel2[slot2];
            gameManager.itemBoxEXItemLevel3[slot1] = gameManager.itemBoxEXItemLevel3[slot2];
            gameManager.itemBoxEXItemLevel4[slot1] = gameManager.itemBoxEXItemLevel4[slot2];
            gameManager.itemBoxEXItemLevel5[slot1] = gameManager.itemBoxEXItemLevel5[slot2];
            gameManager.itemBoxEXItemLevel6[slot1] = gameManager.itemBoxEXItemLevel6[slot2];

            //Set target slot 2 back to target slot 1

            gameManager.itemBoxEXItemID[slot2] = tempID;
            gameManager.itemBoxEXItemQuantity[slot2] = tempCount;

            gameManager.itemBoxEXItemLevel1[slot2] = tempLevel1;
            gameManager.itemBoxEXItemLevel2[slot2] = tempLevel2;
            gameManager.itemBoxEXItemLevel3[slot2] = tempLevel3;
            gameManager.itemBoxEXItemLevel4[slot2] = tempLevel4;
            gameManager.itemBoxEXItemLevel5[slot2] = tempLevel5;
            gameManager.itemBoxEXItemLevel6[slot2] = tempLevel6;
        }
    }
}
