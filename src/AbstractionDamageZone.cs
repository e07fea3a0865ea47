/*
 * Holds damage, stun, force and type settings for a damage area, and plays its use and hit sounds
 * on request.
 */
using UnityEngine;

public class AbstractionDamageZone : MonoBehaviour {

	public int damagePower = 20;
	public float stunTime = 1.5f;
	public int damageForce = 2;
	public int damageAnimationType;
	public int damageEffectType;
	public bool isRadiationType;
	public AudioSource audioSourceUse;
	public AudioSource audioSourceHit;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Playback is skipped when no AudioSource is assigned, and the same holds for the use sound.
	/// </summary>
	public void PlaySoundEffectHit(){
		if (audioSourceHit != null) {
			audioSourceHit.Play ();
		}
	}

	public void PlaySoundEffectUse(){
		if (audioSourceUse != null) {
			audioSourceUse.Play ();
		}
	}
}
