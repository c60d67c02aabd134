/*
 * Quest measured against the current gold balance, not a daily counter. Progress and completion
 * both read Currency.Gold.Amount, so spending gold can drop it back below Amount.
 */
using static BrivaVia.Lantelin;
using UnityEngine;

public class HaveGold : AbstractQuest
{
    protected override void OnInitialize()
    {
    }

    public override void Refresh()
    {
        base.Refresh();
        UI.progress.valueMin = 0;
        UI.progress.valueMax = Amount;
        UI.progress.valueCurrent = Currency.Gold.Amount;
    }

    public override bool IsCompleted()
    {
        return Currency.Gold.Amount >= Amount;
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
