using System.Collections.Generic;
using Google2u;

/// <summary>
/// A hero skill: the hero asks each of its skills at every step, uncovered enemy, attack, hit and
/// death. The base changes nothing; a locked skill stays that way.
/// </summary>
public class BaseSkill
{
    public Skills.rowIds type;

    public int Lvl { get; set; }

    protected bool Locked { get; private set; }

    public BaseSkill(Skills.rowIds type)
    {
        this.type = type;
    }

    public virtual void InitDungeon(bool locked)
    {
        Locked = locked;
    }

    public virtual void Step()
    {
    }

    public virtual void OnUncoverEnemy(Enemy enemy)
    {
    }

    /// <summary>
    /// The HP the hero gets back on death.
    /// </summary>
    public virtual int OnDied()
    {
        return 0;
    }

    public virtual int OnAttack(Enemy enemy, int dmg)
    {
        return dmg;
    }

    public virtual bool ShouldDoubleAttack()
    {
        return false;
    }

    public virtual int OnGotHit(int dmg)
    {
        return dmg;
    }
}

/// <summary>
/// Every uncovered enemy loses Lvl damage.
/// </summary>
public class DemoralizeSkill : BaseSkill
{
    public DemoralizeSkill() : base(Skills.rowIds.DEMORALIZE) { }

    public override void OnUncoverEnemy(Enemy enemy)
    {
        if (!Locked)
        {
            enemy.Demoralize(Lvl);
        }
    }
}

/// <summary>
/// The enemy selected on the skill panel is stunned for Lvl turns; each step takes a turn off, but
/// the first step after the stun is the first turn it sits out.
/// </summary>
public class StunSkill : BaseSkill
{
    private readonly List<Enemy> stunnedSinceStep = new List<Enemy>();

    public StunSkill() : base(Skills.rowIds.STUN) { }

    public override void InitDungeon(bool locked)
    {
        base.InitDungeon(locked);
        if (!Locked)
        {
            DungeonManager.Instance.FightController.EnemySelected += Stun;
        }
    }

    private void Stun(Enemy enemy)
    {
        enemy.StunnedForTurns = Lvl;
        enemy.GetComponent<EnemyUI>().StunStatChanged();
        stunnedSinceStep.Add(enemy);
    }

    public override void Step()
    {
        foreach (Enemy enemy in DungeonManager.Instance.DungeonFloorController.GetUncoveredEnemies())
        {
            if (enemy.IsStunned && !stunnedSinceStep.Contains(enemy))
            {
                enemy.StunnedForTurns--;
            }
        }
        stunnedSinceStep.Clear();
    }
}

/// <summary>
/// Each attack strikes again with a chance of 0.1 per level.
/// </summary>
public class DoubleAttackSkill : BaseSkill
{
    public DoubleAttackSkill() : base(Skills.rowIds.DOUBLE_ATTACK) { }

    public override bool ShouldDoubleAttack()
    {
        return !Locked && UnityEngine.Random.value < 0.1f * Lvl;
    }
}

/// <summary>
/// The first death of a dungeon gives back 0.25 per level of the hero's initial HP.
/// </summary>
public class ResurrectionSkill : BaseSkill
{
    private bool used;

    public ResurrectionSkill() : base(Skills.rowIds.RESURRECTION) { }

    public override void InitDungeon(bool locked)
    {
        base.InitDungeon(locked);
        used = false;
    }

    public override int OnDied()
    {
        if (Locked || used)
        {
            return 0;
        }
        used = true;
        return UnityEngine.Mathf.RoundToInt(0.25f * Lvl * DungeonManager.Instance.Hero.InitialHP);
    }
}
