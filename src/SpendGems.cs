using static BrivaVia.Lantelin;
using UnityEngine;

/// <summary>
/// Daily quest counting gems spent today. The bar shows the daily spend against Amount, and the
/// quest completes once that spend reaches Amount, e.g. 50 of 50.
/// </summary>
public class SpendGems : AbstractQuest
{
    protected override void OnInitialize()
    {
    }

    public override void Refresh()
    {
        base.Refresh();
        UI.progress.valueMin = 0;
        UI.progress.valueMax = Amount;
        UI.progress.valueCurrent = Stats.GemsSpend.Daily;
    }

    public override bool IsCompleted()
    {
        return Stats.GemsSpend.Daily >= Amount;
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
