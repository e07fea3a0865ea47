/*
 * One skill slot whose shown state mirrors a flag in the game manager's extraGameCharacterData.
 * Activating or deactivating sets the graphic, isActivated and skillEquipped[targetSkillID] for
 * targetCharacterID together. Start deactivates it, so each board load begins with these skills
 * unequipped.
 */
using UnityEngine;
using UnityEngine.UI;

class AbstractionSFSkillBoardSkill : MonoBehaviour
{
    AbstractionGameManager gameManager;
    AbstractionCore core;
    public int skillLinkSlotID;
    public int targetCharacterID;
    public int targetSkillID;
    public string skillName;
    public Renderer activatedGraphic;
    public bool isActivated;

    public void Start()
    {
        gameManager = AbstractionGameManager.Instance;
        core = AbstractionCore.Instance;

        DeactivateSkill();
    }

    public void ActivateSkill() {
        activatedGraphic.enabled = true;
        isActivated = true;
        gameManager.extraGameCharacterData[targetCharacterID].skillEquipped[targetSkillID] = true;
    }

    public void DeactivateSkill() {
        activatedGraphic.enabled = false;
        isActivated = false;
        gameManager.extraGameCharacterData[targetCharacterID].skillEquipped[targetSkillID] = false;
    }
}
