/*
 * Shows the death panel with this death's revive options and hands control back through the
 * callback given to Show, which runs only when a revive goes through. Show must come first,
 * because it stores the callback, the count and the ad permission that the tap handlers read.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Offered on death: a revive by ad while allowed, a revive for gems that costs more each time,
/// or giving up the dungeon.
/// </summary>
public class DeathPanel : MonoBehaviour
{
    public GameObject panel;
    public GameObject reviveByAdButton;
    public Text revivePriceText;
    public Text messageText;

    public int reviveGemsPrice = 10;

    private Action onRevive;
    private int reviveCount;
    private bool reviveByAdsAllowed;

    private int RevivePrice
    {
        // Grows linearly with the count passed to Show: a count of 3 at the default 10 gems costs
        // 30, and a count of 0 is free.
        get { return reviveCount * reviveGemsPrice; }
    }

    public void Show(Action onRevive, int reviveCount, bool reviveByAdsAllowed)
    {
        this.onRevive = onRevive;
        this.reviveCount = reviveCount;
        this.reviveByAdsAllowed = reviveByAdsAllowed;

        reviveByAdButton.SetActive(reviveByAdsAllowed);
        revivePriceText.text = "" + RevivePrice;
        messageText.text = string.Empty;
        AudioMaster.Instance.PlayPanelShown();
        panel.SetActive(true);
    }

    public void ReviveByAdTapped()
    {
        if (reviveByAdsAllowed)
        {
            if (!Player.Instance.AdsRemoved)
            {
                // The ad is only requested here; Revive runs right after, without waiting for the
                // ad.
                ChartBoostImmortal.Instance.ShowAd();
            }
            Revive();
        }
    }

    public void ReviveForGemsTapped()
    {
        if (BrivaVia.Lantelin.Currency.Gems.Amount >= RevivePrice)
        {
            BrivaVia.Lantelin.Currency.Gems.Amount -= RevivePrice;
            BrivaVia.Lantelin.Stats.GemsSpend.Add(RevivePrice);
            Revive();
        }
        else
        {
            messageText.text = "Not enough gems";
        }
    }

    public void GiveUpTapped()
    {
        panel.SetActive(false);
        DungeonManager.Instance.LeaveDungeon();
    }

    private void Revive()
    {
        panel.SetActive(false);
        onRevive();
    }
}
