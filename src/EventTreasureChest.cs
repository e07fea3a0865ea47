using UnityEngine;

/// <summary>
/// Chest event, a sibling of EventDoor: on its prompt stage 0 opens the AbstractionTreasureChest
/// beside it and sets allowDoorOpen; stage 1 ends the event and leaves the item to be taken.
/// </summary>
public class EventTreasureChest : MonoBehaviour
{
    private AbstractionEventCore eventcore;
    private AbstractionTreasureChest treasureChest;
	public EventInteractivePrompt eventPrompt;
    public bool allowDoorOpen;

    // Use this for initialization
    void Start()
    {
        eventcore = gameObject.GetComponent<AbstractionEventCore>();
        treasureChest = gameObject.GetComponent<AbstractionTreasureChest>();
    }

    // Update is called once per frame
    void Update()
    {
        if (eventPrompt != null && eventPrompt.promptActivated == true && eventPrompt.timeDelayInteraction == 0f)
        {
            eventPrompt.timeDelayInteraction = 6f;
            eventPrompt.promptActivated = false;
            eventcore.ActivateEvent();
        }

        if (eventcore.eventIsActivated)
        {
            // stage 0
            // open the chest
            if (eventcore.eventStage == 0)
            {
                treasureChest.chestAnimator.SetTrigger("OpenChest");
                allowDoorOpen = true;
                eventcore.timeToNextStep = 1f;
                eventcore.eventStage = 1;
            }

            // stage 1
            // after the lid opens, the box is closed to prompts and the item inside can be taken
            else if (eventcore.eventStage == 1)
            {
                if (eventcore.timeToNextStep > 0f)
                {
                    eventcore.timeToNextStep -= Time.deltaTime;
                    if (eventcore.timeToNextStep < 0.01f)
                    {
                        eventcore.timeToNextStep = 0f;
                    }
                }

                if (eventcore.timeToNextStep == 0f)
                {
                    eventcore.DeactivateEvent();
                    treasureChest.boxCollider.enabled = false;
                    treasureChest.itemCollider.enabled = true;
                }
            }
        }
    }
}
