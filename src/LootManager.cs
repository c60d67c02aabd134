/*
 * Spawns loot from the "DungeonStuff" pool, either a dungeon key or a prefab picked by weight,
 * stamps it with its dungeon and floor, and despawns it. The weighted table is built on the first
 * random SpawnLoot call.
 */
using UnityEngine;
using PathologicalGames;
using System;

[Serializable]
public class LootPrefabWeight : BrivaVia.ItemWeight<Transform> {

}

public class LootManager : MonoBehaviour {
  public Transform dungeonKeyPrefab;
  public Transform barrelPrefab;

  public LootPrefabWeight[] lootPrefabs;

  private bool initialized = false;
  BrivaVia.WeightedRandom<Transform> lootRandom = new BrivaVia.WeightedRandom<Transform>();
  void Initialize() {
    if (!initialized) {
      initialized = true;

      lootRandom.ClearWeights();
      lootRandom.SetWeights(lootPrefabs);
    }
  }

  public UncoverableStuff SpawnDungeonKey() {
    // Keys are always stamped as dungeon 1, floor 1, and skip the weighted table.
    return SpawnLoot(dungeonKeyPrefab, 1, 1);
  }

  public UncoverableStuff SpawnLoot(int dungeonNumber, int floor, bool enableBarrel = true) {
    this.Initialize();

    Transform lootPrefab;
    // With barrels disabled, the draw repeats until a non-barrel comes up, so the table needs at
    // least one other prefab that can be drawn.
    do {
      lootPrefab = lootRandom.Next();
    } while(!enableBarrel && lootPrefab.Equals(barrelPrefab));
    return SpawnLoot(lootPrefab, dungeonNumber, floor);
  }

  private UncoverableStuff SpawnLoot(Transform lootPrefab, int dungeonNumber, int floor) {
    UncoverableStuff loot = PoolManager.Pools["DungeonStuff"].Spawn(
      lootPrefab,
      Vector3.zero,
      Quaternion.identity
    ).GetComponent<UncoverableStuff>();
    loot.SetDungeonFloor(dungeonNumber, floor);
    return loot;
  }

  public void DespawnLoot(Transform lootTr) {
    lootTr.parent = PoolManager.Pools["DungeonStuff"].group;
    PoolManager.Pools["DungeonStuff"].Despawn(lootTr);
  }
}
