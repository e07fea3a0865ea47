/*
 * A link piece that activates any skill board skill it touches, recognised by the "SkillBoardSkil"
 * tag; Start collects every collider in its children.
 */
using UnityEngine;

public class AbstractionSFSkillLinkObject : MonoBehaviour
{
    AbstractionGameManager gameManager;
    AbstractionCore core;
    public Renderer[] renderers;
    public Collider[] colliders;

    public void Start()
    {
        gameManager = AbstractionGameManager.Instance;
        core = AbstractionCore.Instance;

        colliders = GetComponentsInChildren<Collider>();
    }

    public void OnTriggerEnter(Collider collider) {

        if (collider.gameObject.tag == "SkillBoardSkil")
        {
            AbstractionSFSkillBoardSkill skillBoardSkill = collider.gameObject.GetComponent<AbstractionSFSkillBoardSkill>();

            if (skillBoardSkill != null) {
                skillBoardSkill.ActivateSkill();
            }
        }
    }

    /// <summary>
    /// Turning the colliders off for 0.2 seconds and back on lets skills the link still overlaps
    /// raise OnTriggerEnter again and be activated again.
    /// </summary>
    public void ResetSkillLinkColliders() {
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = false;
        }
        Invoke("ReactivateColliders",0.2f);
    }

    public void ReactivateColliders() {
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = true;
        }
    }
}
