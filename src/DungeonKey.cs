/*
 * A key pickup. Tapping it spends a step, plays the key sound, marks the hero as holding a key,
 * counts it in the stats and disposes itself so that LootManager returns it to the pool.
 */
using UnityEngine;

public class DungeonKey : MonoBehaviour {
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
    AudioMaster.Instance.PlayLootDungeonKey();
    DungeonManager.Instance.Hero.HasKey = true;
    BrivaVia.Lantelin.Stats.KeysFound.Add(1);
    UStuff.Dispose();
  }
  
  void SM_Dispose() {
    DungeonManager.Instance.LootManager.DespawnLoot(transform);
  }
}
