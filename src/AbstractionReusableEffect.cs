/*
 * Replays an existing audio source and particle system at a given spot so one effect object can be
 * reused. Either component may be left unassigned. The position-only overload keeps the current
 * rotation, and StopEffect halts both.
 */
using UnityEngine;

public class AbstractionReusableEffect : MonoBehaviour {

    public ParticleSystem particleSystem;
    public AudioSource audioSource;

    // Use this for initialization
    void Start () {	
	}

    public void PlayEffect(Vector3 inPosition) {
        transform.position = inPosition;

        if (audioSource != null) { 
            audioSource.Play();
        }

        if (particleSystem != null) { 
            particleSystem.Play();
        }
    }

    public void PlayEffect(Vector3 inPosition, Quaternion inRotation) {
        transform.position = inPosition;
        transform.rotation = inRotation;

        if (audioSource != null) { 
            audioSource.Play();
        }

        if (particleSystem != null) { 
            particleSystem.Play();
        }
    }

    public void StopEffect() {
        if (audioSource != null) { 
            audioSource.Stop();
        }

        if (particleSystem != null) { 
            particleSystem.Stop();
        }
    }
}
