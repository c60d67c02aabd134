/*
 * Shows a panel while the fight controller is selecting an enemy, and hides it again when an enemy
 * is picked or the selection is cancelled.
 */
using UnityEngine;

public class ChooseEnemy : MonoBehaviour
{

	public GameObject panel;

    void Start()
    {
        DungeonManager.Instance.FightController.EnemySelectionModeStarted += HandleEnemySelectionModeStarted;
        DungeonManager.Instance.FightController.EnemySelectionModeCancelled += HandleEnemySelectionModeCancelled;
        DungeonManager.Instance.FightController.EnemySelected += HandleEnemySelected;
    }

    void HandleEnemySelected(Enemy enemy)
    {
        // The chosen enemy is ignored; only the panel's visibility matters here.
        panel.SetActive(false);
    }

    void HandleEnemySelectionModeStarted()
    {
        panel.SetActive(true);
    }

    void HandleEnemySelectionModeCancelled()
    {
        panel.SetActive(false);
    }
}
