using UnityEngine;
using System;

/// <summary>
/// The treasure at the end of a dungeon: gold and gems by dungeon number, granted when the treasure
/// info is closed.
/// </summary>
public class DungeonTreasureHunt : MonoBehaviour
{
    public TreasureInfo treasureInfo;

    public int goldPerDungeon = 100;
    public int gemsPerDungeon = 2;

    public void Show(Action onComplete)
    {
        int dungeon = Player.Instance.CurrentDungeonNumber;

        treasureInfo.Show(gemsPerDungeon * dungeon, goldPerDungeon * dungeon, (gems, gold) =>
        {
            BrivaVia.Lantelin.Currency.Gems.Amount += gems;
            BrivaVia.Lantelin.Currency.Gold.Amount += gold;
            BrivaVia.Lantelin.Stats.TreasuresFound.Add(1);
            onComplete();
        });
    }
}
