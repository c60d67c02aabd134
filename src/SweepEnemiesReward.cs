using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reward for killing every enemy of a floor: gold by dungeon number, doubled with double gold,
/// and gems.
/// </summary>
public class SweepEnemiesReward : MonoBehaviour
{
    public GameObject panel;
    public Text goldText;
    public Text gemsText;

    public int goldPerDungeon = 10;
    public int gems = 1;

    public void Show()
    {
        int gold = goldPerDungeon * Player.Instance.CurrentDungeonNumber;
        if (Player.Instance.DoubleGold)
        {
            gold *= 2;
        }

        BrivaVia.Lantelin.Currency.Gold.Amount += gold;
        BrivaVia.Lantelin.Currency.Gems.Amount += gems;
        DungeonManager.Instance.dungeonAnalytics.GoldCollected_EnemySweep += gold;
        DungeonManager.Instance.dungeonAnalytics.GemsCollected_EnemySweep += gems;

        goldText.text = "+" + gold;
        gemsText.text = "+" + gems;
        panel.SetActive(true);
    }

    public void Hide()
    {
        panel.SetActive(false);
    }
}
