/*
 * Turns a skill type into a fresh skill object on every call, so callers never share skill state.
 */
using UnityEngine;
using Google2u;

/// <summary>
/// Makes the hero's skills by type.
/// </summary>
public class SkillMaster : MonoBehaviour
{
    private static SkillMaster instance = null;
    public static SkillMaster Instance
    {
        get
        {
            if (instance == null)
            {
                // Only looks up a scene object; null when none exists.
                instance = GameObject.FindObjectOfType(typeof(SkillMaster)) as SkillMaster;
            }
            return instance;
        }
    }

    public BaseSkill GetSkill(Skills.rowIds type)
    {
        switch (type)
        {
            case Skills.rowIds.DEMORALIZE: return new DemoralizeSkill();
            case Skills.rowIds.STUN: return new StunSkill();
            case Skills.rowIds.DOUBLE_ATTACK: return new DoubleAttackSkill();
            // Every type not listed above, not only RESURRECTION, gives a ResurrectionSkill.
            default: return new ResurrectionSkill();
        }
    }
}
