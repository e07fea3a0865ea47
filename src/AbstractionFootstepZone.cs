using UnityEngine;

/// <summary>
/// Zone tagged "FootstepZone"; the actor entering it takes footstepSoundClip for its footsteps.
/// </summary>
public class AbstractionFootstepZone : MonoBehaviour {

	public AudioClip footstepSoundClip;
}
