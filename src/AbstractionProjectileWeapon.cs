/*
 * Holds a weapon's tuning values for other components to read: hidden level-up counters and base
 * attributes edited in the Inspector. Start and Update do nothing.
 */
using System;
using UnityEngine;

public class AbstractionProjectileWeapon : MonoBehaviour {
    public Renderer lineRenderer;
    public Renderer laserSiteRenderer;
    public bool firesProjectileObject;

    [HideInInspector]
    public int weaponLevelUpPower, weaponLevelUpReloadSpeed, weaponLevelUpFireRate, weaponLevelUpPiercing;
    [HideInInspector]
    public int weaponLevelUpCriticalRate, weaponLevelUpRecoil, weaponLevelUpKnockBackForce, weaponLevelUpStunTime;

    /// <summary>
    /// The Range attributes limit only the Inspector sliders; values assigned from code are not
    /// clamped.
    /// </summary>
    [Header("Weapon Attributes")]
    [Range(0, 1000)]
    public int weaponPower;
    [Range(0.2f, 15)]
    public float weaponReloadTime;
    [Range(0.2f, 10f)]
    public float weaponFireRate;
    [Range(0, 5)]
    public int weaponPiercing;
    [Range(0, 1f)]
    public float weaponCriticalRate;
    [Range(0, 10f)]
    public float weaponRecoil;
    [Range(0, 100)]
    public float weaponKnockBackForce;
    [Range(0, 10f)]
    public float weaponStunTime;
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
}
