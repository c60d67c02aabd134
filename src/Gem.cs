/*
 * A gem pickup. Tapping it spends a step, adds the configured gem count to currency, stats and
 * analytics, shows a "+gems" popup and disposes itself back to the loot pool.
 */
using UnityEngine;

public class Gem: MonoBehaviour {

  public int gems = 1;

  UncoverableStuff uStuff;
  UncoverableStuff UStuff {
    get {
      if (uStuff == null) {
        uStuff = GetComponent<UncoverableStuff>();
      }
      return uStuff;
    }
  }

  void SM_StuffTapped() {
    DungeonManager.Instance.DungeonFloorController.MakeStep();
    AudioMaster.Instance.PlayLootGems();
    BrivaVia.Lantelin.Currency.Gems.Amount += gems;
    BrivaVia.Lantelin.Stats.LootedGems.Add(gems);
    DungeonManager.Instance.Hero.UI.ShowGemsInfo("+" + gems);
    DungeonManager.Instance.Hero.UI.GemsStatChanged();
    DungeonManager.Instance.dungeonAnalytics.GemsCollected_Gem += gems;
    UStuff.Dispose();
  }

  void SM_Dispose() {
    DungeonManager.Instance.LootManager.DespawnLoot(transform);
  }
}
