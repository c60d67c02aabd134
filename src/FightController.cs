/*
 * Handles taps on enemies. In enemy selection mode a tap picks a target and raises EnemySelected;
 * otherwise it starts one fight round. A round is a coroutine that spends a step, decides by
 * initiative who strikes first and spaces the attacks half a second apart, while Fighting blocks
 * further rounds. Any simple tap cancels selection mode one frame later.
 */
using UnityEngine;
using System.Collections;

public class FightController : MonoBehaviour {
  public bool Fighting { get; private set; }

  bool enemySelectionMode = false;
  public bool EnemySelectionMode {
    get { return enemySelectionMode; }
    set { 
      if (enemySelectionMode != value) {
        enemySelectionMode = value;
        // Only switching the mode on raises an event here; cancellations are announced by
        // DisableEnemySelectionModeCoroutine.
        if (enemySelectionMode && EnemySelectionModeStarted != null) {
          EnemySelectionModeStarted();
        }
      }
    }
  }
  public event System.Action EnemySelectionModeStarted;
  public event System.Action EnemySelectionModeCancelled;

  public event System.Action<Enemy> EnemySelected;

	void Start () {
    Fighting = false;
    EnemySelectionMode = false;
    EasyTouch.On_SimpleTap += HandleOn_SimpleTap;
	}

  private void OnDestroy() {
    EasyTouch.On_SimpleTap -= HandleOn_SimpleTap;
  }

  void HandleOn_SimpleTap (Gesture gesture) {
    DisableEnemySelectionMode();
  }

  public void DisableEnemySelectionMode() {
    StartCoroutine(DisableEnemySelectionModeCoroutine());
  }

  IEnumerator DisableEnemySelectionModeCoroutine() {
    // After the one-frame wait, the cancel event fires only if nothing else, such as
    // ResolveEnemySelected, has already turned the mode off.
    yield return 0;
    if (EnemySelectionMode) {
      EnemySelectionMode = false;
      if (EnemySelectionModeCancelled != null) {
        EnemySelectionModeCancelled();
      }
    }
  }

  public void ResolveEnemyTap(Enemy enemy) {
    if (EnemySelectionMode) {
      ResolveEnemySelected(enemy);
    } else {
      ResolveFight(enemy);
    }
  }

  #region Fight
  void ResolveFight(Enemy enemy) {
    // Taps during a running round are ignored.
    if (!Fighting) {
      StartCoroutine(ResolveFightCoroutine(enemy));
    }
  }

  IEnumerator ResolveFightCoroutine(Enemy enemy) {
    Fighting = true;
    DungeonManager.Instance.DungeonFloorController.MakeStep();
    if (DoesHeroAttackFirst(enemy)) {
      DungeonManager.Instance.Hero.Attack(enemy, true);
      yield return new WaitForSeconds(0.5f);
      // The enemy strikes back only if it survived and is not stunned. When the enemy goes first,
      // the hero strikes only if still alive.
      if (enemy.HP > 0 && !enemy.IsStunned) {
        enemy.Attack(DungeonManager.Instance.Hero);
        yield return new WaitForSeconds(0.5f);
      }
    } else {
      if (!enemy.IsStunned) {
        enemy.Attack(DungeonManager.Instance.Hero);
        yield return new WaitForSeconds(0.5f);
      }
      if (DungeonManager.Instance.Hero.HP > 0) {
        DungeonManager.Instance.Hero.Attack(enemy, true);
        yield return new WaitForSeconds(0.5f);
      }
    }
    Fighting = false;
  }

  bool DoesHeroAttackFirst(Enemy enemy) {
    int heroInit = DungeonManager.Instance.Hero.Initiative;
    int enemyInit = enemy.Initiative;
    // The hero goes first with probability heroInit/(heroInit+enemyInit). With 3 and 1 the roll is
    // 0..3, and 0, 1 or 2 give the hero the first strike. With both at 0 the enemy goes first.
    return Random.Range(0, heroInit + enemyInit) < heroInit;
  }
	#endregion
  #region EnemySelection
  void ResolveEnemySelected(Enemy enemy) {
    EnemySelectionMode = false;
    if (EnemySelected != null) {
      EnemySelected(enemy);
    }
  }

  #endregion

}
