/*
 * Daily quest counting enemies killed today. The bar spans 0 to Amount, and the quest is completed
 * once the daily kill count reaches Amount, e.g. 20 of 20.
 */
using static BrivaVia.Lantelin;
using UnityEngine;

public class KillEnemies : AbstractQuest
{
    protected override void OnInitialize()
    {
    }

    public override void Refresh()
    {
        base.Refresh();
        UI.progress.valueMin = 0;
        UI.progress.valueMax = Amount;
        UI.progress.valueCurrent = Stats.KilledEnemies.Daily;
    }

    public override bool IsCompleted()
    {
        return Stats.KilledEnemies.Daily >= Amount;
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public override void Save(string tagPrefix)
    {
        base.Save(tagPrefix);
    }

    public override void Load(string tagPrefix)
    {
        base.Load(tagPrefix);
    }
}
