/*
 * Asset that defines one inventory item: display data, category, combat stats and upgrade growth
 * rates. The calculated getters add a growth rate times the upgrade level to a base stat, with
 * floors on recycle and reload times. AbstractionWeapon reads the base combat stats directly when
 * dealing damage and uses GetCalculatedRecycleTime for fire rate.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "Inventory Item", menuName = "Abstraction/Inventory Item", order = 0)]
public class DatabaseAbstractionInventoryItem : ScriptableObject {
	
	public enum itemCategory
	{
		KeyItem,
		Consumable,
		MainWeapon,
		SecondaryWeapon,
        Ammunition,
		WearableItem
	}
	
	public string itemName;
	public string itemDescription;
	public Sprite itemSprite;
	public GameObject itemEquipPrefab;
    public string itemEquipPrefabName;
	public itemCategory itemType;
    [Tooltip("Used for changing animation type for guns and melee weapon")]
    public int itemAnimationType;
    public bool triggersSpecialAttackPromptOnEnemy;
    public bool lacksFiringRecoil;
    public bool itemWeaponIsThrowingType;
    public DatabaseAbstractionInventoryItem ammunitionType;
    public GameObject projectileAttackPrefab;
    public string itemMessageUsageFailure = "This can't be used right now.";
    [Space(10)]
    [Header("Item Behaviour")]
	[Range(1.0f, 999.0f)]
	public int itemMaxStackSize = 1;
    public int itemUsageHealthEffect;
    public int itemUsageHealConditionID;
    public int itemUsageBoostFirearm;
    public int itemUsageBoostMelee;
    public int itemUsageBoostEmergencyPower;
    public int itemUsageBoostEscapePower;
    public int itemUsageBoostSpeed;
    public int itemUsageBoostDefense;
    public float itemAimDistanceOffset;
    [Tooltip("0=Piercing, 1= Critical Rate, 2= Force")]
    public int itemExtraStatUsage;
    [Range(0, 1000.0f)]
    public int weaponPower;
    [Range(0, 5.0f)]
    public int weaponPiercing;
    [Range(0, 1.0f)]
    public float weaponCriticalRate;
    [Range(0, 10.0f)]
    public int weaponKnockBackForce;
    [Range(0, 10.0f)]
    public float weaponStunTime;
    [Range(0, 20f)]
    public float weaponRecoil;
    [Range(0, 30.0f)]
    public int weaponSpecialBuildup;
    [Space(10)]
    [Header("Weapon Stats")]
    public float startHitBoxDelay = 0.5f;
    [Space(10)]
    [Header("Weapon Stats")]
    public float hitBoxLifespan = 0.5f;
    public bool isAutoFire;
    public float itemUsageRecycleTime = 2.0f;
    public float itemUsageReloadTime = 3.0f;
    [Space(10)]
    [Header("Upgrade Stat")]
    public int baseUpgradePrice = 500;
    public float upgradePriceRamp = 2.0f;
    public int growthRateDamage = 5;
    public float growthRateReload = 0.2f;
    public float growthRateForce = 0.2f;
    public int growthRatePiercing = 1;
    public float growthRateFireRate = 0.2f;
    public int growthRateCapacity = 1;

    /// <summary>
    /// Floor on fire delay: 0.12 s for main weapons, 0.6 s for secondary weapons, 1.5 s for every
    /// other category.
    /// </summary>
    public float GetMinimumRecycleTime()
    {
        float returnFloat = 1.5f;
        if (this.itemType == itemCategory.MainWeapon)
        {
            returnFloat = .12f;
        }
        else if (this.itemType == itemCategory.SecondaryWeapon)
        {
            returnFloat = 0.6f;
        }
        return returnFloat;
    }

    /// <summary>
    /// Grows linearly; for example, power 10 with growth 5 at level 3 gives 25.
    /// </summary>
    public int GetCalculatedDamage(int inLevel)
    {
        int returnInt = this.weaponPower;
        returnInt += this.growthRateDamage * inLevel;
        return returnInt;

    }
    public int GetCalculatedPiercing(int inLevel)
    {
        int returnInt = this.weaponPiercing;
        returnInt += this.growthRatePiercing * inLevel;
        return returnInt;

    }
    /// <summary>
    /// Example: 2.0 − 0.2 × 5 = 1.0 at level 5; at level 10 a main weapon reaches 0.0 and is raised
    /// to 0.12.
    /// </summary>
    public float GetCalculatedRecycleTime(int inLevel)
    {
        float returnFloat = this.itemUsageRecycleTime;
        returnFloat -= this.growthRateFireRate * inLevel;
        if (returnFloat < GetMinimumRecycleTime())
        {
            returnFloat = GetMinimumRecycleTime();
        }
        return returnFloat;
    }
    /// <summary>
    /// Example: 3.0 − 0.2 × 20 = −1.0, which is raised to 0.3.
    /// </summary>
    public float GetCalculatedReloadTime(int inLevel)
    {
        float returnFloat = this.itemUsageReloadTime;
        returnFloat -= this.growthRateReload * inLevel;
        if (returnFloat < 0.3f)
        {
            returnFloat = 0.3f;
        }
        return returnFloat;
    }
    /// <summary>
    /// Secondary weapons never gain capacity; otherwise, stack 6 with growth 1 at level 3 gives 9.
    /// </summary>
    public int GetCalculatedMaxStackSize(int inLevel)
    {
        int returnInt = this.itemMaxStackSize;
        if (this.itemType != itemCategory.SecondaryWeapon)
        {
            returnInt += growthRateCapacity * inLevel;
        }
        return returnInt;
    }
    public float GetCalculatedForce(int inLevel)
    {
        float returnFloat = this.weaponKnockBackForce;
        returnFloat += this.growthRateForce * inLevel;
        return returnFloat;

    }
    /// <summary>
    /// The level is ignored; the critical rate does not grow.
    /// </summary>
    public float GetCalculatedCriticalRate(int inLevel)
    {
        return this.weaponCriticalRate;
    }
    /// <summary>
    /// Price = base × (1 + level × ramp); with 500 and 2.0, level 0 costs 500 and level 2 costs
    /// 2500.
    /// </summary>
    public int GetCalculatedCostForStatUpgrade(int inLevel)
    {
       return Mathf.RoundToInt(baseUpgradePrice + (inLevel * (upgradePriceRamp * baseUpgradePrice)));
    }

}
