/*
 * Sets up a room when it loads. It resets the game manager's shot and EX experience counters,
 * optionally sets the ambient sky color, picks a player prefab from the current character and
 * costume, spawns it at the matching spawn point and then starts or stops the music. The spawn
 * point is the first AbstractionSpawnPoint whose spawnPointID equals gameManager.spawnPointID. The
 * player is only created when such a point exists, a prefab name was chosen and isActive is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public class AbstractionRoomManager : MonoBehaviour {
		
    public AudioClip musicToPlay;
    public bool stopMusic, useFlashlight;
    public string areaName;

    AbstractionGameManager gameManager;
    AbstractionCore core;
	
	/// <summary>
	/// Must be true for Start to spawn a player; the other setup steps run regardless.
	/// </summary>
	public bool isActive;
	
		
	public float flashlightRangeModifier = 1.0f;
	
	string playerPrefabFilename;
	
	public int currentEnemyCount;
	public int maxEnemyCount;
	
	public Color ambientColor;
	public bool useAmbientColor;
	
	public Color rimColor;
	public bool useRimColor;
	
	// Use this for initialization
	void Start () {
        gameManager = AbstractionGameManager.Instance;
        core = AbstractionCore.Instance;

        gameManager.shotsFired = 0;

        GameObject player = null;

        string playerPrefabName = string.Empty;

        if (useAmbientColor)
            RenderSettings.ambientSkyColor = ambientColor;

        gameManager.EXModeGainedEXP = 0;

        // Each branch reads the costume entry for its own character ID and yields the same prefab
        // name, so the costume does not change the result; an ID outside 0 to 6 leaves the name
        // empty and skips the spawn. For example ID 4 with costume 2 reaches the last else and
        // still gets "PlayerRominic1".
        if (gameManager.currentCharacterID == 0)
        {
            if (gameManager.currentCharacterCostumeID[0] == 0)
            {
                playerPrefabName = "PlayerRominic1";
            }
            else
            {
                playerPrefabName = "PlayerRominic1";
            }
        }
        else if (gameManager.currentCharacterID == 1)
        {
            if (gameManager.currentCharacterCostumeID[1] == 0)
            {
                playerPrefabName = "PlayerRominic1";
            }
            else
            {
                playerPrefabName = "PlayerRominic1";
            }
        }
        else if (gameManager.currentCharacterID == 2)
        {
            if (gameManager.currentCharacterCostumeID[2] == 0)
            {
                playerPrefabName = "PlayerRominic1";
            }
            else
            {
                playerPrefabName = "PlayerRominic1";
            }
        }
        else if (gameManager.currentCharacterID == 3)
        {
            if (gameManager.currentCharacterCostumeID[3] == 0)
            {
                playerPrefabName = "PlayerRominic1";
            }
            else
            {
                playerPrefabName = "PlayerRominic1";
            }
        }
        else if (gameManager.currentCharacterID == 4)
        {
            if (gameManager.currentCharacterCostumeID[4] == 0)
            {
                playerPrefabName = "PlayerRominic1";
            }
            else if (gameManager.currentCharacterCostumeID[4] == 1)
            {
                playerPrefabName = "PlayerRominic1";
            }
            else
            {
                playerPrefabName = "PlayerRominic1";
            }
        }
        else if (gameManager.currentCharacterID == 5)
        {
            if (gameManager.currentCharacterCostumeID[5] == 0)
            {
                playerPrefabName = "PlayerRominic1";
            }
            else
            {
                playerPrefabName = "PlayerRominic1";
            }
        }
        else if (gameManager.currentCharacterID == 6)
        {
            if (gameManager.currentCharacterCostumeID[6] == 0)
            {
                playerPrefabName = "PlayerRominic1";
            }
            else
            {
                playerPrefabName = "PlayerRominic1";
            }
        }

        // FindObjectsOfType returns only active objects, and if two points share an ID the first
        // one in the returned array is used.
        AbstractionSpawnPoint[] spawnpoints = FindObjectsOfType<AbstractionSpawnPoint>();

        GameObject currentLocalSpawnPoint = null;
        if (spawnpoints.Length > 0)
        {
            for (int i = 0; i < spawnpoints.Length;i++)
            {
                if (spawnpoints[i].spawnPointID == gameManager.spawnPointID)
                {
                    currentLocalSpawnPoint = spawnpoints[i].gameObject;
                    break;
                }
            }
        }

        if (currentLocalSpawnPoint != null && playerPrefabName != string.Empty && isActive)
        {
            // The prefab is loaded from a Resources folder under PlayerPrefabs and placed with
            // identity rotation; facing comes from the camera rotation set below.
            player = Instantiate(Resources.Load("PlayerPrefabs/" + playerPrefabName) as GameObject, currentLocalSpawnPoint.transform.position, Quaternion.identity);

            player.GetComponentInChildren<AbstractionControllableActor>().characterDatabaseStatsID = gameManager.currentCharacterID;
            PlayerBehaviour playerBehaviour = player.GetComponent<PlayerBehaviour>();

            if (playerBehaviour != null)
            {
                // Turns the camera to the spawn point's Y rotation so the player starts looking
                // the way the point faces.
                playerBehaviour.cameraBehaviour.SetCameraRotation(currentLocalSpawnPoint.transform.eulerAngles.y);

                playerBehaviour.aim = true;

            }
        }

        // With stopMusic false and no clip assigned, whatever music is already playing is left
        // alone.
        if (!stopMusic)
        {
            if (musicToPlay != null)
            {
                gameManager.PlayMusic(musicToPlay);
            }
        }
        else
        {
            gameManager.StopMusic();
        }

    }


	// Update is called once per frame
	void Update () {
	}
}
