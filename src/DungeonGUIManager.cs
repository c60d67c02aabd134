/*
 * Holds references to the dungeon's UI panels and effects and gives other dungeon code single
 * calls to show or hide them, playing the panel-shown sound first for the find-key and
 * sweep-reward panels.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class DungeonGUIManager : MonoBehaviour
{
    public UIFader fader;
    public GameObject findKeyPanel;
    public Dung_SkillPanel skillPanel;
    public DeathPanel deathPanel;
    public SweepEnemiesReward sweepEnemyReward;
    public BloodSplash bloodSplash;
    public DungeonTreasureHunt treasureHunt;
    public GamblersWheel gamblersWheel;
    public LotteryPanel lottery;

    public Text floorCountText;

    public void ShowFindKeyPopup()
    {
        AudioMaster.Instance.PlayPanelShown();
        findKeyPanel.SetActive(true);
    }

    public void HideFindKey()
    {
        findKeyPanel.SetActive(false);
    }

    /// <summary>
    /// DungeonHero.Die passes its Revive callback, the next revive number and whether no revive has
    /// happened yet; they go to the death panel unchanged.
    /// </summary>
    public void ShowDeathPanel(Action onReviveAction, int reviveCount, bool reviveByAdsAllowed)
    {
        deathPanel.Show(onReviveAction, reviveCount, reviveByAdsAllowed);
    }

    public void ShowSweepEnemyReward()
    {
        AudioMaster.Instance.PlayPanelShown();
        sweepEnemyReward.Show();
    }

    public void ShowBloodSplash()
    {
        bloodSplash.ShowSplash();
    }

    public void ShowDungeonTreasureHunt(Action OnCompleteAction)
    {
        treasureHunt.Show(OnCompleteAction);
    }
}
