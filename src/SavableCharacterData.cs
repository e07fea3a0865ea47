/*
 * Serializable record of one character's persistent state: progression, currencies, health, stat
 * levels and bases, boost reset timers, a 15-slot inventory and skill equip flags. The inventory
 * is kept as parallel arrays, so a slot's ID, quantity, six level values and attached skill all
 * share the same index.
 */
using UnityEngine;

[System.Serializable]
public class SavableCharacterData
{
    public int specialCondition;
    public int specialConditionCountdown;
    public int characterSkillPoints;
    public int characterExpPoints;
    public int characterLevel;
    public int characterCurrencyMain;
    public int characterCurrencySecondary;
    /// <summary>
    /// A new record starts at 100 health rather than 0.
    /// </summary>
    public int currentHealth = 100;
    public int characterStatLevelHP;
    public int characterStatLevelGunPower;
    public int characterStatLevelGunAiming;
    public int characterStatLevelMelee;
    public int characterStatLevelMeleeSpeed;
    public int characterStatLevelReloadSpeed;
    public int characterStatLevelCounterPower;
    public int characterStatLevelAgility;
    public int characterStatBaseGunPower;
    public int characterStatBaseGunAiming;
    public int characterStatBaseMelee;
    public int characterStatBaseMeleeSpeed;
    public int characterStatBaseReloadSpeed;
    public int characterStatBaseCounterPower;
    public int characterStatBaseAgility;
    public float boostResetTimeGunPower;
    public float boostResetTimeGunStability;
    public float boostResetTimeMeleePower;
    public float boostResetTimeEscapePower;
    public float boostResetTimeEmergencyPower;
    public float boostResetTimeReloadSpeed;
    public float boostResetTimeAgility;
    /// <summary>
    /// All nine inventory arrays hold 15 entries; resizing one without the others would break the
    /// shared slot index.
    /// </summary>
    public int[] itemInInventoryID = new int[15];
	public int[] itemInInventoryQuantity = new int[15];
    public int[] itemInInventoryLevel1 = new int[15];
    public int[] itemInInventoryLevel2 = new int[15];
    public int[] itemInInventoryLevel3 = new int[15];
    public int[] itemInInventoryLevel4 = new int[15];
    public int[] itemInInventoryLevel5 = new int[15];
    public int[] itemInInventoryLevel6 = new int[15];
    public int[] itemInInventoryAttachedSkill = new int[15];
    /// <summary>
    /// The equip fields start at −1 rather than the int default of 0.
    /// </summary>
    public int equipMainSlotID = -1;
    public int equipSubSlotID = -1;
    public int equipEmergencySlotID = -1;
    /// <summary>
    /// Fixed sizes: 25 skill link entries and 85 equip flags.
    /// </summary>
    public int[] skillLinkEquippedID = new int[25];
    public bool[] skillEquipped = new bool[85];
}
