/*
 * Daily quest counting keys found today. The bar runs from 0 to Amount, and completion needs the
 * daily key count to reach Amount; for example, 3 found of 3 completes it.
 */
using static BrivaVia.Lantelin;
using UnityEngine;

public class FindKeys : AbstractQuest
{
    protected override void OnInitialize()
    {
    }

    public override void Refresh()
    {
        base.Refresh();
        UI.progress.valueMin = 0;
        UI.progress.valueMax = Amount;
        UI.progress.valueCurrent = Stats.KeysFound.Daily;
    }

    public override bool IsCompleted()
    {
        return Stats.KeysFound.Daily >= Amount;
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
