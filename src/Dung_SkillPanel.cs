using UnityEngine;
using UnityEngine.UI;
using Google2u;

/// <summary>
/// The hero's four skills, one slot each. Tapping the stun skill's slot, unless it is locked,
/// starts choosing the enemy to stun.
/// </summary>
public class Dung_SkillPanel : MonoBehaviour
{
    public Text[] slotTexts = new Text[4];

    private Skills.rowIds[] skills = new Skills.rowIds[4];

    public void SetSkills(Skills.rowIds skill_1, Skills.rowIds skill_2, Skills.rowIds skill_3, Skills.rowIds skill_4)
    {
        skills = new[] { skill_1, skill_2, skill_3, skill_4 };
        for (int i = 0; i < skills.Length; i++)
        {
            slotTexts[i].text = skills[i].ToString();
        }
    }

    public void SkillTapped(int slot)
    {
        HeroConfig cfg = Player.Instance.HeroCfg;
        bool[] locked = { cfg.skill_1_locked, cfg.skill_2_locked, cfg.skill_3_locked, cfg.skill_4_locked };
        if (skills[slot] == Skills.rowIds.STUN && !locked[slot])
        {
            DungeonManager.Instance.FightController.EnemySelectionMode = true;
        }
    }
}
