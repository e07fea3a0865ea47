/*
 * Editor-created asset holding one EX mission's texts, room name, target counts and prefab number.
 * CreateAssetMenu adds it to the Assets create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EX Mission", menuName = "Abstraction/EX Mission", order = 1)]
public class AbstractionEXMissionData : ScriptableObject
{
    public string missionName;
    public string missionLocation;

    public string missionRoomName;
    public string missionDescription;

    public int missionTargetEnemyCount;
    public int missionTargetSpecialAttackKOs;
    public int missionTargetMedallionsCount;
    public int missionTargetDamage;

    public int missionDataPrefabNumber;

    /// <summary>
    /// New assets start with a value of 3.
    /// </summary>
    public int maximumEnemyCount = 3;

    void Start()
    {

    }
}
