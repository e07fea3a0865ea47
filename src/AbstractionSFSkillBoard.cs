/*
 * Groups a skill board: Start replaces boardSkills with every AbstractionSFSkillBoardSkill among
 * its children, and the two reset methods pass the call on to each link object and to each skill.
 */
using UnityEngine;

class AbstractionSFSkillBoard : MonoBehaviour
{
    public AbstractionSFSkillBoardSkill[] boardSkills;
    public AbstractionSFSkillLinkObject[] skillLinks;

    public void Start()
    {
        boardSkills = GetComponentsInChildren<AbstractionSFSkillBoardSkill>();
    }

    public void ResetAllSkillLinkObjects()
    {
        for (int i = 0;i < skillLinks.Length; i++)
        {
            skillLinks[i].ResetSkillLinkColliders();
        }
    }

    public void ResetAllSkills() {
        for (int i = 0; i < boardSkills.Length; i++)
        {
            boardSkills[i].DeactivateSkill();
        }
    }
}
