/*
 * Spawns special prefabs from the "DungeonStuff" pool, chosen at random by their configured
 * weights, and returns them to that pool. The weighted table is filled once, on the first
 * SpawnRandomSpecial call, so edits to specialsPrefabs after that call are not picked up.
 */
using UnityEngine;
using System;
using PathologicalGames;


[Serializable]
public class SpecialPrefabWeight : BrivaVia.ItemWeight<Transform> {

}

public class DungeonSpecialsManager : MonoBehaviour {

  public SpecialPrefabWeight[] specialsPrefabs;
  private bool initialized = false;
  BrivaVia.WeightedRandom<Transform> specialsRandom = new BrivaVia.WeightedRandom<Transform>();
  void Initialize() {
    if (!initialized) {
      initialized = true;

      specialsRandom.ClearWeights();
      specialsRandom.SetWeights(specialsPrefabs);
    }
  }

  public UncoverableStuff SpawnRandomSpecial(int dungeonNumber, int floor) {
    this.Initialize();

    return SpawnSpecial(specialsRandom.Next(), dungeonNumber, floor);
  }

  private UncoverableStuff SpawnSpecial(Transform specialPrefab, int dungeonNumber, int floor) {
    UncoverableStuff special = PoolManager.Pools["DungeonStuff"].Spawn(
      specialPrefab,
      Vector3.zero,
      Quaternion.identity
    ).GetComponent<UncoverableStuff>();
    // The dungeon and floor are stamped on each spawned special before it is handed back.
    special.SetDungeonFloor(dungeonNumber, floor);
    return special;
  }

  public void DespawnSpecial(Transform specialTr) {
    // Reparenting under the pool's group before despawning detaches the object from whatever tile
    // held it.
    specialTr.parent = PoolManager.Pools["DungeonStuff"].group;
    PoolManager.Pools["DungeonStuff"].Despawn(specialTr);
  }
}
