using UnityEngine;

/// <summary>
/// Prompt on an object tagged "EventPrompt" with a trigger collider, beside the event core. The
/// player's check zone finds it and the actor sets promptActivated; the interaction delay counts
/// itself down to 0.
/// </summary>
public class EventInteractivePrompt : MonoBehaviour {

	public string interactionTitle;
	public bool activateOnContact;

	public bool promptActivated;
	public float timeDelayInteraction;
	public AbstractionControllableActor controllableActor;

	// Update is called once per frame
	void Update () {
		if (timeDelayInteraction > 0f)
		{
			timeDelayInteraction -= Time.deltaTime;
			if (timeDelayInteraction < .01f)
			{
				timeDelayInteraction = 0f;
			}
		}
	}
}
