/*
 * Plays its particle effect and sound on the first PerformHit only, ignores later hits, and
 * destroys its object one second later.
 */
using UnityEngine;

public class AbstractionEnemyCriticalPoint : MonoBehaviour {

	public ParticleSystem effect;
	public AudioSource soundEffect;
	private bool alreadyHit;

	public void PerformHit ()
	{
		if (!alreadyHit)
		{
			alreadyHit = true;
			if (effect != null)
			{
				effect.Play();
			}
			if (soundEffect != null)
			{
				soundEffect.Play();
			}
			Invoke("FinishHit", 1);
		}
	}

	void FinishHit ()
	{
		Destroy(gameObject);
	}
}
