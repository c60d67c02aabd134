/*
 * Read-only view of one hero for a menu: its Heroes row id, lock and access state, name, base
 * stats, unlock and level-up prices, and four parallel skill slots. Each slot has a lock flag,
 * level, Skills row id, required level and upgrade price. The four methods carry selection, skill
 * upgrade, unlock and level-up requests back to the implementer.
 */
using UnityEngine;
using Google2u;

public interface IHeroMMData {
	
	Heroes.rowIds HeroType { get;}
    bool RealData { get; }
    bool Accessible { get; }
    bool Locked { get; }
    string HeroName { get; }
    bool Male { get; }
    int HP { get; }
    int Dmg { get; }
    int Initiative { get; }

    bool IsUnlockInGems { get; }
    int UnlockPriceAmount { get; }
    int MinDungeonReached { get; }
    int LevelUpPrice { get; }
    int Lvl { get; }

    
    bool Skill_1_Locked { get; }
    bool Skill_2_Locked { get; }
    bool Skill_3_Locked { get; }
    bool Skill_4_Locked { get; }

    int Skill_1_Lvl { get; }
    int Skill_2_Lvl { get; }
    int Skill_3_Lvl { get; }
    int Skill_4_Lvl { get; }

    Skills.rowIds Skill_1_Type { get; }
    Skills.rowIds Skill_2_Type { get; }
    Skills.rowIds Skill_3_Type { get; }
    Skills.rowIds Skill_4_Type { get; }

    int Skill_1_ReqLvl { get; }
    int Skill_2_ReqLvl { get; }
    int Skill_3_ReqLvl { get; }
    int Skill_4_ReqLvl { get; }

    int Skill_1_UpgradePrice { get; }
    int Skill_2_UpgradePrice { get; }
    int Skill_3_UpgradePrice { get; }
    int Skill_4_UpgradePrice { get; }

    void ItemContainer_Selected();
    /// <summary>
    /// The skill is chosen by its Skills row id, not by slot number.
    /// </summary>
    void UpgradeSkill(Skills.rowIds skillType);
    void Unlock();
    void LevelUp();
}
