/*
 * Daily quest counting gold looted today. Refresh maps the daily total onto a 0 to Amount bar, and
 * completion requires that total to be at least Amount.
 */
using static BrivaVia.Lantelin;
using UnityEngine;

public class LootGold : AbstractQuest
{
    protected override void OnInitialize()
    {
    }

    public override void Refresh()
    {
        base.Refresh();
        UI.progress.valueMin = 0;
        UI.progress.valueMax = Amount;
        UI.progress.valueCurrent = Stats.LootedGold.Daily;
    }

    public override bool IsCompleted()
    {
        return Stats.LootedGold.Daily >= Amount;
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
