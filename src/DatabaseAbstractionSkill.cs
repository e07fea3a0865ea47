/*
 * Asset that holds a skill's name, description and icon image.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "New Skill", menuName = "Abstraction/Skill", order = 4)]
public class DatabaseAbstractionSkill : ScriptableObject {

    public string skillName;
    public string skillDescription;
    public Sprite skillIconImage;
    
}
