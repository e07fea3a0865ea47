/*
 * Holds game-wide state in one persistent object: named story switches with on/off flags, pickup
 * flags, inventory slots, cinematic and input settings, and camera and player references. Awake
 * stores the instance in a static field, keeps it across scene loads and rebuilds the switch
 * table, so every switch starts false. Switch lookups walk the name table in order and need an
 * exact match. LoadNextLevel records a target scene name and then loads the sceneLoader scene.
 */
using UnityEngine;

public class managerGameData : MonoBehaviour {

	/// <summary>
	/// Set by Awake and by Instance. CheckItemIsEquipped reads the inventory through this field
	/// rather than through this.
	/// </summary>
	private static managerGameData gameManager;

    //level management
    public string nextRoomToLoad = "";

	// bgm
	public AudioSource musicPlayer;

	// game switches
	public bool[] gameSwitchCondition = new bool[999];
	/// <summary>
	/// Runs parallel to gameSwitchCondition: the name at index i labels the flag at the same index.
	/// SetSwitchNames replaces both arrays in Awake.
	/// </summary>
	public string[] gameSwitchNames = new string[999];

	// item pickups
	public bool[] gameItemPickups = new bool[999];

	//gameplay events and triggers
	public AbstractionMainUITop manager_topUI;

    //building mode
    public int[] builtConstructableID;
    public Vector3[] builtConstructablePosition;
    public float[] builtConstructableRotation;

    //cinematic mode
    public bool displayCinematicBars = false;
    public bool lockPlayerInput = false;

    //input management
    public Camera touchScreenCamera;
    public Camera touchScreenUICamera;
    public PlayerManager playerController;

    //rideable setup
    public int bagEquipped;

    // player inventory
    public int[] playerInventoryID = new int[8];
    public int[] playerInventoryQuantity = new int[8];
    /// <summary>
    /// Holds positions in playerInventoryID, not item IDs. CheckItemIsEquipped indexes the
    /// inventory with them, so values must stay within 0–7.
    /// </summary>
    public int[] playerInventoryEquipSlot = new int[2];

    //UI management
    public int touchUIUsageMode = 1;

    // Use this for initialization
    void Start () {
		musicPlayer = gameObject.AddComponent<AudioSource>();

		// init gear
		playerInventoryEquipSlot [0] = 0;
		// Starting gear points at inventory positions 0 and 4.
		playerInventoryEquipSlot [1] = 4;
	}

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// When no instance is stored, this creates a new GameObject carrying this component. Awake
    /// stores each manager, so one placed in a scene is found here.
    /// </summary>
    public static managerGameData Instance
    {
        get
        {
            if (gameManager == null)
            {
                gameManager = (new GameObject("managerGameData")).AddComponent<managerGameData>();
            }
            return gameManager;
        }
    }

    void Awake()
    {
        gameManager = this;
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(gameObject);
        // musicPlayer is added in Start, which runs after Awake, so this only acts on a source
        // that was assigned before Awake.
        if (musicPlayer != null)
        {
            DontDestroyOnLoad(musicPlayer);
        }

		// init existing data
		SetSwitchNames();
    }

    //file management

    public void LoadNextLevel(string inNewLevel)
    {
        this.nextRoomToLoad = inNewLevel;
        // The name is stored first so it survives the scene change, because this object is kept by
        // DontDestroyOnLoad.
        Application.LoadLevel("sceneLoader");
    }

	//audio management

	public void PlayBGM()
	{

	}

    // ------------------------------
    // game switches management

	public int GetSwitchIDByName(string inName)
	{
		int i = 0;
		bool nameFound = false;

		// Scans indices 0–997 for an exact match. If nothing matches, i ends at 998 and that value
		// is returned.
		while (i < 998 && nameFound == false)
		{
			if (gameSwitchNames [i].Equals (inName))
			{
				nameFound = true;
			}
			if (nameFound == false) {
				i += 1;
			}
		}

		return i;
	}

	public bool GetSwitchStatusByName(string inName)
	{
		int i = 0;
		bool nameFound = false;
		bool returnStatus = false;

		while (i < 998 && nameFound == false)
		{
			if (gameSwitchNames [i].Equals (inName))
			{
				nameFound = true;
			}
			if (nameFound == false) {
				i += 1;
			}
		}
		
		// An unknown name yields false.
		if (nameFound == true) {
			returnStatus = gameSwitchCondition [i];
		}

		return returnStatus;
	}

	public void SetSwitchStatusByName(string inName, bool inStatus)
	{
		int i = 0;
		bool nameFound = false;

		while (i < 998 && nameFound == false)
		{
			if (gameSwitchNames [i].Equals (inName))
			{
				nameFound = true; 
			}
			if (nameFound == false) {
				i += 1;
			}
		}

		// name found! mark it and move on
		if (nameFound == true)
		{
			// An unknown name writes nothing.
			gameSwitchCondition [i] = inStatus;
		}
	}

	private void SetSwitchNames() {
		// reset game switches
		gameSwitchNames = new string[999];
		gameSwitchCondition = new bool[999];

		// Blanks indices 0–997 so the Equals calls in the lookups always have a string to call on.
		// Index 998 stays null, and the lookups never reach it.
		for (int i = 0; i < 998; i += 1)
		{
			gameSwitchNames [i] = "";
		}

		// Names fill the low indices in order. A lookup returns the first match, so a duplicate
		// name would hide any later entry with the same name.
		gameSwitchNames[0] = "start game";
		gameSwitchNames [1] = "intro talk to ronnie";
		gameSwitchNames [2] = "intro talk to kevin";
        gameSwitchNames[3] = "ronnie finds box";

        gameSwitchNames[4] = "get grandpas letter";
        gameSwitchNames[5] = "kevin inspects ranger station";
        gameSwitchNames[6] = "register camping";
        gameSwitchNames[7] = "open grandpas box 1";
        gameSwitchNames[8] = "looked for rangers";
        gameSwitchNames[9] = "kevin suspicious no rangers";
        gameSwitchNames[10] = "kevin thanks registration";
        gameSwitchNames[11] = "ronnie checks grandpa box 1";
        gameSwitchNames[12] = "kevin checks gear";
    	gameSwitchNames[13] = "get gear";
    }

    //-------------------------------

    //item management
	public bool CheckItemIsEquipped(int inItemID)
	{
		bool returnValue = false;

		// Compares the item IDs at the two equip-slot positions. With the Start values these are
		// positions 0 and 4, so item 12 stored at position 4 returns true.
		if (gameManager.playerInventoryID[managerGameData.gameManager.playerInventoryEquipSlot[0]] == inItemID ||
		    gameManager.playerInventoryID[managerGameData.gameManager.playerInventoryEquipSlot[1]] == inItemID)
		{
			returnValue = true;
		}

		return returnValue;
	}

    //-------------------------------

}
