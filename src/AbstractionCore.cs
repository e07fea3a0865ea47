/*
 * Keeps a persistent core object that holds the item, character prefab and skill tables. Awake
 * stores the newest instance statically and keeps it across scene loads, and other code reaches it
 * through Instance.
 */
using UnityEngine;

public class AbstractionCore : MonoBehaviour {

	private static AbstractionCore core;
	public DatabaseAbstractionInventoryItem[] databaseItems = new DatabaseAbstractionInventoryItem[1];
	public GameObject[] databaseCharacterPrefab = new GameObject[1];
	public string[] databaseCharacterPrefabFilenames;
	public DatabaseAbstractionSkill[] databaseSkills = new DatabaseAbstractionSkill[1];

	public static AbstractionCore Instance
	{
		get
		{
			// When an instance is in the scene, the stored reference is returned; a new object is
			// created only when none exists.
			AbstractionCore[] cores = GameObject.FindObjectsOfType<AbstractionCore>();
			if(cores.Length>0){
				return core;
			}
			if (core == null) {
				core = new GameObject("AbstractionCore").AddComponent<AbstractionCore>();
			}
			return core;
		}
	}

	void Awake(){
		core = this;
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Items are matched with ==. An item that is not found also returns 0, the same as the first
	/// slot.
	/// </summary>
	public int GetItemDatabaseID(DatabaseAbstractionInventoryItem targetItem){
		int result = 0;
		for(int i=0; i<databaseItems.Length; i++){
			if(targetItem==databaseItems[i]){
				result = i;
				break;
			}
		}
		return result;
	}
}
