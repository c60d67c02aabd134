/*
 * Maps each ENEMY_MODEL value to a model prefab assigned in the inspector, with one field per
 * listed enum case.
 */
using UnityEngine;

public class EnemyModelDatabase : MonoBehaviour {
  public Transform enemyModel_SKELETON_1;
  public Transform enemyModel_SKELETON_2;
  public Transform enemyModel_SKELETON_3;
  public Transform enemyModel_SKELETON_4;
  public Transform enemyModel_OGRE_1;
  public Transform enemyModel_OGRE_2;
  public Transform enemyModel_OGRE_3;
  public Transform enemyModel_OGRE_4;
  public Transform enemyModel_DARK_KNIGHT_1;
  public Transform enemyModel_DARK_KNIGHT_2;
  public Transform enemyModel_DARK_KNIGHT_3;
  public Transform enemyModel_DARK_KNIGHT_4;

  /// <summary>
  /// Enemy.CreateModel passes the value parsed from its data row's _Model text and spawns whatever
  /// Transform this returns from the "Enemies" pool.
  /// </summary>
  public Transform GetEnemyModelPrefab(ENEMY_MODEL model) {
    switch(model) {
      case ENEMY_MODEL.SKELETON_1: return enemyModel_SKELETON_1;
      case ENEMY_MODEL.SKELETON_2: return enemyModel_SKELETON_2;
      case ENEMY_MODEL.SKELETON_3: return enemyModel_SKELETON_3;
      case ENEMY_MODEL.SKELETON_4: return enemyModel_SKELETON_4;
      case ENEMY_MODEL.OGRE_1: return enemyModel_OGRE_1;
      case ENEMY_MODEL.OGRE_2: return enemyModel_OGRE_2;
      case ENEMY_MODEL.OGRE_3: return enemyModel_OGRE_3;
      case ENEMY_MODEL.OGRE_4: return enemyModel_OGRE_4;
      case ENEMY_MODEL.DARK_KNIGHT_1: return enemyModel_DARK_KNIGHT_1;
      case ENEMY_MODEL.DARK_KNIGHT_2: return enemyModel_DARK_KNIGHT_2;
      case ENEMY_MODEL.DARK_KNIGHT_3: return enemyModel_DARK_KNIGHT_3;
      case ENEMY_MODEL.DARK_KNIGHT_4: return enemyModel_DARK_KNIGHT_4;
      // Any other value logs a warning and falls back to the first skeleton model, so a new enum
      // value without its own case still gets a model instead of stopping the spawn.
      default: {
        Debug.LogWarning("Unknown ENEMY_MODEL: " + model.ToString());
        return enemyModel_SKELETON_1;
      }
    }
  }
}
