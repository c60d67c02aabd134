/*
 * A coin pickup. Tapping it spends a step, adds gold to the player's currency, stats and
 * analytics, shows a "+amount" popup and then disposes itself back to the loot pool. Its base gold
 * is set from the dungeon number when the floor is set.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

  public int coinMultiplier = 1;

  int gold = 1;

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
    AudioMaster.Instance.PlayLootGold();
    // Gold is base gold times coinMultiplier, doubled with DoubleGold. For example, dungeon 3 with
    // multiplier 2 and DoubleGold gives 2*3*2 = 12.
    int goldAmount = Player.Instance.DoubleGold ? 2 * gold * coinMultiplier : gold * coinMultiplier;
    BrivaVia.Lantelin.Currency.Gold.Amount += goldAmount;
    BrivaVia.Lantelin.Stats.LootedGold.Add(goldAmount);
    DungeonManager.Instance.Hero.UI.ShowGoldInfo("+" + goldAmount);
    DungeonManager.Instance.Hero.UI.GoldStatChanged();
    DungeonManager.Instance.dungeonAnalytics.GoldCollected_Coin += goldAmount;
    UStuff.Dispose();
	}

	void SM_Dispose() {
		DungeonManager.Instance.LootManager.DespawnLoot(transform);
	}

	void SM_DungeonFloorSet() {
    // A dungeon number of 0 or below still yields 1 gold.
    this.gold = Mathf.Max(1, UStuff.DungeonNumber);
  }
}
