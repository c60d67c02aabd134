/*
 * A barrel that, when tapped, spends a step, plays a sound, kills every uncovered enemy next to it
 * and shows a short-lived explosion. It then puts a freshly spawned loot item on the same tile and
 * uncovers it at once. The UStuff property caches the sibling UncoverableStuff component, and the
 * barrel and its replacement share that component's Tile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Barrel : MonoBehaviour {
  public GameObject explosionParticlesPrefab;
  public float explosionDuration = 1.5f;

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
    AudioMaster.Instance.PlayLootBarrel();
    HitAdjacentEnemies();
    GameObject explosion = (GameObject)Instantiate(
      explosionParticlesPrefab, transform.position, Quaternion.identity
    );
    Destroy(explosion, explosionDuration);

    // Passing false keeps the replacement from being another barrel.
    var spawnedSpecial = DungeonManager.Instance.LootManager.SpawnLoot(
      Player.Instance.CurrentDungeonNumber,
      DungeonManager.Instance.Floor,
      false
    );
    // The tile is copied to the new loot before UStuff.Dispose runs, so the loot lands where the
    // barrel stood.
    spawnedSpecial.Tile = UStuff.Tile;
    spawnedSpecial.transform.parent = UStuff.Tile.transform;
    spawnedSpecial.transform.localPosition = Vector3.zero;
    spawnedSpecial.gameObject.SetActive(true);
    UStuff.Dispose();
    spawnedSpecial.Tile.SpawnOnUncover = spawnedSpecial;
    spawnedSpecial.GotUncovered();
  }

  void SM_Dispose() {
    DungeonManager.Instance.LootManager.DespawnLoot(transform);
  }

  void HitAdjacentEnemies() {
    DungeonLayoutTile myTil = UStuff.Tile.LayoutTile;
    IList<Enemy> enemies = DungeonManager.Instance.DungeonFloorController.GetUncoveredEnemies();
    foreach (Enemy enemy in enemies) {
      DungeonLayoutTile enemyTil = enemy.UStuff.Tile.LayoutTile;
      if (IsAdjacent(myTil, enemyTil)) {
        // Passing the enemy's full HP empties it in one hit, whatever its stats.
        enemy.GotHit(enemy.HP);
        DungeonManager.Instance.EffectManager.PlayFireHit(enemy.transform.position);
      }
    }
  }

  bool IsAdjacent(DungeonLayoutTile tileA, DungeonLayoutTile tileB) {
    int rowDis = Mathf.Abs(tileA.Row - tileB.Row);
    int colDis = Mathf.Abs(tileA.Column - tileB.Column);
    // A Chebyshev distance of at most one means the eight surrounding tiles count, and so does the
    // same tile. For example, (3,4) and (4,5) give distances 1 and 1, so they are adjacent, while
    // (3,4) and (5,4) give 2, so they are not.
    return rowDis < 2 && colDis < 2;
  }
}
