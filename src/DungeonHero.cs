/*
 * Runs the player's hero during a dungeon run: its HP, damage, initiative and key state, plus four
 * skills that take part in every combat step. Start reads base stats and skills from
 * Player.Instance.HeroCfg and subscribes to the floor controller's step and enemy-uncovered
 * events, so Attack, GotHit and the other calls need Start to have run. Damage dealt and taken
 * passes through skills 1 to 4 in order, and at zero HP the skills may revive the hero before the
 * death panel is offered. Stat changes raise HPChanged, DmgChanged and KeyAcquired and drive
 * DungeonHeroUI popups.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Analytics;

using CodeStage.AntiCheat.ObscuredTypes;
using static BrivaVia.Lantelin;

public class DungeonHero : MonoBehaviour
{
    private ObscuredInt hp = 100;
    private ObscuredInt baseDmg = 1;
    private float dmgMultiplier = 1f;
    private ObscuredInt extraDmg = 0;
    private ObscuredInt initiative = 10;
    private bool hasKey = false;
    private ObscuredInt revivedCount = 0;

    public Transform modelPosition;
    private ModelController modelController;

    public int InitialHP { get; private set; }
    public int HP
    {
        get { return hp; }
        private set
        {
            // HP never goes below zero, and listeners and Die run only when the stored value
            // actually changes, so further hits at zero do nothing here.
            int v = Mathf.Max(0, value);
            if (hp != v)
            {
                hp = v;
                if (HPChanged != null)
                    HPChanged();
                if (hp <= 0)
                {
                    Die();
                }
            }
        }
    }
    private int BaseDmg
    {
        get { return baseDmg; }
        set
        {
            if (baseDmg != value)
            {
                baseDmg = value;
                if (DmgChanged != null)
                    DmgChanged();
            }
        }
    }
    private float DmgMultiplier
    {
        get { return dmgMultiplier; }
        set
        {
            if (dmgMultiplier != value)
            {
                dmgMultiplier = value;
                if (DmgChanged != null)
                    DmgChanged();
            }
        }
    }
    public int Dmg
    {
        get
        {
            // For example, BaseDmg 3 with multiplier 1.2 gives 3.6, which rounds to 4.
            return Mathf.RoundToInt(BaseDmg * DmgMultiplier);
        }
    }
    public int ExtraDmg
    {
        get { return extraDmg; }
        set 
        {
            if (extraDmg != value)
            {
                // Negative values are stored as zero.
                extraDmg = Mathf.Max(0, value);
                if (DmgChanged != null)
                    DmgChanged();
            }
        }
    }
    public int TotalDmg
    {
        get { return Dmg + ExtraDmg; }
    }
    public int Initiative
    {
        get { return initiative; }
        private set { initiative = value; }
    }
    public bool HasKey
    {
        get { return hasKey; }
        set
        {
            if (hasKey != value)
            {
                hasKey = value;

                // KeyAcquired fires only on a false-to-true change; clearing the key raises
                // nothing.
                if (hasKey)
                {
                    if (KeyAcquired != null)
                        KeyAcquired();
                }
            }
        }
    }
    public event Action HPChanged;
    public event Action DmgChanged;
    public event Action KeyAcquired;

    private BaseSkill Skill_1 { get; set; }
    private BaseSkill Skill_2 { get; set; }
    private BaseSkill Skill_3 { get; set; }
    private BaseSkill Skill_4 { get; set; }

    public float revivePercHP = 0.5f;

    private DungeonHeroUI ui;

    public DungeonHeroUI UI
    {
        get
        {
            if (ui == null)
            {
                // The component is looked up once and then cached.
                ui = GetComponent<DungeonHeroUI>();
            }

            return ui;
        }
    }

    private void Start()
    {
        DungeonManager.Instance.DungeonFloorController.OnStep += OnStep;
        DungeonManager.Instance.DungeonFloorController.NewEnemyUncovered += OnNewEnemyUncovered;

        revivedCount = 0;

        // InitialHP stays fixed and is the base for the panel revive amount and the low-health
        // blood splash.
        InitialHP = (int)Player.Instance.HeroCfg.hp;
        HP = (int)Player.Instance.HeroCfg.hp;
        BaseDmg = (int)Player.Instance.HeroCfg.dmg;
        Initiative = (int)Player.Instance.HeroCfg.initiative;

        Skill_1 = SkillMaster.Instance.GetSkill(Player.Instance.HeroCfg.skill_1_type);
        Skill_2 = SkillMaster.Instance.GetSkill(Player.Instance.HeroCfg.skill_2_type);
        Skill_3 = SkillMaster.Instance.GetSkill(Player.Instance.HeroCfg.skill_3_type);
        Skill_4 = SkillMaster.Instance.GetSkill(Player.Instance.HeroCfg.skill_4_type);

        // Each skill gets its level before InitDungeon, which receives that skill's locked flag.
        Skill_1.Lvl = Player.Instance.HeroCfg.skill_1_lvl;
        Skill_2.Lvl = Player.Instance.HeroCfg.skill_2_lvl;
        Skill_3.Lvl = Player.Instance.HeroCfg.skill_3_lvl;
        Skill_4.Lvl = Player.Instance.HeroCfg.skill_4_lvl;

        Skill_1.InitDungeon(Player.Instance.HeroCfg.skill_1_locked);
        Skill_2.InitDungeon(Player.Instance.HeroCfg.skill_2_locked);
        Skill_3.InitDungeon(Player.Instance.HeroCfg.skill_3_locked);
        Skill_4.InitDungeon(Player.Instance.HeroCfg.skill_4_locked);

        modelController = Instantiate(HeroModelDatabase.Instance.GetHeroModelPrefab(Player.Instance.HeroCfg.heroType).gameObject).GetComponent<ModelController>();
        // The model is placed at modelPosition with no offset and unit scale.
        modelController.transform.parent = modelPosition;
        modelController.transform.localPosition = Vector3.zero;
        modelController.transform.localScale = Vector3.one;

        DungeonManager.Instance.Gui.skillPanel.SetSkills(Skill_1.type, Skill_2.type, Skill_3.type, Skill_4.type);
    }

    private void OnStep()
    {
        Skill_1.Step();
        Skill_2.Step();
        Skill_3.Step();
        Skill_4.Step();
    }

    private void OnNewEnemyUncovered(Enemy enemy)
    {
        Skill_1.OnUncoverEnemy(enemy);
        Skill_2.OnUncoverEnemy(enemy);
        Skill_3.OnUncoverEnemy(enemy);
        Skill_4.OnUncoverEnemy(enemy);
    }

    private void Die()
    {
        // Each skill's OnDied result is summed; a positive total revives the hero with that much
        // HP and skips the death panel, otherwise the death is logged to Unity Analytics and the
        // panel offers Revive.
        int addHP = 0;
        addHP += Skill_1.OnDied();
        addHP += Skill_2.OnDied();
        addHP += Skill_3.OnDied();
        addHP += Skill_4.OnDied();

        if(addHP <= 0)
        {
            Analytics.CustomEvent("HeroDied", new Dictionary<string, object>
            {
                { "Dungeon", Player.Instance.CurrentDungeonNumber },
                { "Floor", DungeonManager.Instance.Floor }
            });

            // The panel gets the revive number this would be and allows ad revives only before the
            // first revive.
            DungeonManager.Instance.Gui.ShowDeathPanel(Revive, revivedCount + 1, revivedCount == 0);
        }
        else
        {
            ReviveWithHP(addHP);
        }
    }

    private void Revive()
    {
        revivedCount++;
        // For example, revivePercHP 0.5 and InitialHP 100 give 50 HP.
        ReviveWithHP(Mathf.RoundToInt(revivePercHP * InitialHP));
    }

    private void ReviveWithHP(int hp)
    {
        // Shared by skill revives and panel revives, so both add to the resurrection stat.
        Stats.Resurrections.Add(1);
        AudioMaster.Instance.PlayResurrect();
        DungeonManager.Instance.EffectManager.PlayResurrection();
        HP = hp;
        // Shows HP as stored after the setter's clamp, not the raw argument.
        UI.ShowHPInfo("+" + HP);
        UI.HPStatChanged();
    }
    
    public void Attack(Enemy enemy, bool canDoubleAttack = true)
    {
        AudioMaster.Instance.PlayFight();
        Thinksquirrel.Utilities.CameraShake.ShakeAll();
        // Damage starts from TotalDmg and each skill's OnAttack gets the previous skill's result,
        // so later skills see earlier changes.
        int d = TotalDmg;

        d = Skill_1.OnAttack(enemy, d);
        d = Skill_2.OnAttack(enemy, d);
        d = Skill_3.OnAttack(enemy, d);
        d = Skill_4.OnAttack(enemy, d);

        enemy.GotHit(d);

        if (modelController != null)
        {
            modelController.Attack();
        }

        // The || short-circuits, so once a skill says yes the later skills' ShouldDoubleAttack is
        // not called. The follow-up attack after one second passes false, so one call yields at
        // most one extra hit.
        if(canDoubleAttack)
        {
            bool attack = false;
            attack = attack || Skill_1.ShouldDoubleAttack();
            attack = attack || Skill_2.ShouldDoubleAttack();
            attack = attack || Skill_3.ShouldDoubleAttack();
            attack = attack || Skill_4.ShouldDoubleAttack();

            if(attack)
            {
                StartCoroutine(AttackDelayed(enemy, false, 1f));
            }
        }
    }

    IEnumerator AttackDelayed(Enemy enemy, bool canDoubleAttack, float delay)
    {
        yield return new WaitForSeconds(delay);

        Attack(enemy, canDoubleAttack);
    }

    public void GotHit(int dmg)
    {
        int d = dmg;

        d = Skill_1.OnGotHit(d);
        d = Skill_2.OnGotHit(d);
        d = Skill_3.OnGotHit(d);
        d = Skill_4.OnGotHit(d);

        // HP drops before the UI updates, so a fatal hit has already gone through Die, and any
        // revive, when the hit text shows.
        HP -= d;

        if (d > 0)
        {
            UI.ShowHitInfo("-" + d);
            UI.HPStatChanged();

            // The blood splash shows below a quarter of InitialHP, for example at 24 of 100 but
            // not at 25.
            if ((float)HP / InitialHP < 0.25f)
                DungeonManager.Instance.Gui.ShowBloodSplash();
        }

        if (modelController != null)
        {
            modelController.Hit();
        }
    }

    public void Heal(int amount)
    {
        AudioMaster.Instance.PlayLootHeal();
        DungeonManager.Instance.EffectManager.PlayHeal();
        // The setter raises HPChanged; the popup shows the amount given, not the HP actually
        // gained.
        HP += amount;
        UI.ShowHPInfo("+" + amount);
        UI.HPStatChanged();
        Stats.HPHealed.Add(amount);
    }
     
    public void AddDmg(int amount)
    {
        // Goes through the BaseDmg setter, which raises DmgChanged; the Dmg shown elsewhere still
        // scales by the multiplier.
        BaseDmg += amount;
        UI.ShowDmgInfo("+" + amount);
        UI.DmgStatChanged();
    }
}
