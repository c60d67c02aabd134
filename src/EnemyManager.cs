/*
 * Spawns pooled enemies with HP and damage rolled from the dungeon number, floor and boss flag,
 * and returns them to the "Enemies" pool.
 */
using UnityEngine;
using PathologicalGames;
using Google2u;

public class EnemyManager : MonoBehaviour {

  public EnemyModelDatabase modelDatabase;

  public Transform enemyPrefab;

  public Enemy SpawnEnemy(Enemies.rowIds enemyType, int dungeonNumber, int floor, bool boss) {
    Enemy enemy = PoolManager.Pools["Enemies"].Spawn(enemyPrefab).GetComponent<Enemy>();
    enemy.InitEnemy(
      enemyType,
      GetEnemyHP(dungeonNumber, floor, boss),
      GetEnemyDmg(dungeonNumber, floor, boss),
      boss
    );
    return enemy;
  }

  public void DespawnEnemy(Transform enemyTr) {
    enemyTr.parent = PoolManager.Pools["Enemies"].group;
    PoolManager.Pools["Enemies"].Despawn(enemyTr);
  }

  int GetEnemyHP(int dungeonNumber, int floor, bool boss) {
    // Base HP is 5 per dungeon after the first plus the floor, so dungeon 2, floor 3 gives 8. It
    // is scaled by a random 0.8 to 1.2, rounded, shifted by an integer from -2 to +1 (the int
    // Random.Range excludes its upper bound), doubled for bosses and floored at 1.
    int baseEnemyHp = (5 * (dungeonNumber - 1)) + floor;
    float randomMultiplierRange = 0.2f;
    int randomValueRange = 2;
    float step = Random.Range(1 - randomMultiplierRange, 1 + randomMultiplierRange) * baseEnemyHp;
    int stepWhole = Mathf.RoundToInt(step);
    stepWhole = Random.Range(stepWhole - randomValueRange, stepWhole + randomValueRange);
    int result = boss ? Mathf.RoundToInt(stepWhole * 2.0f) : stepWhole;
    return Mathf.Max(1, result);
  }

  int GetEnemyDmg(int dungeonNumber, int floor, bool boss) {
    // Damage uses the same base divided by 5, so dungeon 2, floor 3 gives 1.6. It is scaled by 0.7
    // to 1.3, then gets the same -2..+1 shift, boss doubling and minimum of 1.
    float baseEnemyDmg = ((5 * (dungeonNumber - 1)) + floor) / 5f;
    float randomMultiplierRange = 0.3f;
    int randomValueRange = 2;
    float step = Random.Range(1 - randomMultiplierRange, 1 + randomMultiplierRange) * baseEnemyDmg;
    int stepWhole = Mathf.RoundToInt(step);
    stepWhole = Random.Range(stepWhole - randomValueRange, stepWhole + randomValueRange);
    int result = boss ? Mathf.RoundToInt(stepWhole * 2.0f) : stepWhole;
    return Mathf.Max(1, result);
  }
}
