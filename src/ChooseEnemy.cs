using UnityEngine;

public class ChooseEnemy : MonoBehaviour
{

	public GameObject panel;

    void Start()
    {
        // Handlers are never unsubscribed, so the FightController must not outlive this object.
        DungeonManager.Instance.FightController.EnemySelectionModeStarted += new System.Action(HandleEnemySelectionModeStarted);
        DungeonManager.Instance.FightController.EnemySelectionModeCancelled += new System.Action(HandleEnemySelectionModeCancelled);
        DungeonManager.Instance.FightController.EnemySelected += new System.Action<Enemy>(HandleEnemySelected);
    }

    /// <summary>
    /// Either selecting an enemy or cancelling hides the panel.
    /// </summary>
    void HandleEnemySelected(Enemy enemy)
    {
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
