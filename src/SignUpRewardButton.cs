/*
 * Drives one day of a sign-up reward track. The day, reward kind and amount come from a
 * spreadsheet row picked by type, and the claim state comes from the shared reward path. It
 * redraws when the path's current reward changes or is claimed. A tap claims only the current
 * unclaimed day, then grants gold or gems, shows the reward panel and sends an analytics event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Google2u;
using static BrivaVia.Lantelin;
using UnityEngine.Analytics;

public class SignUpRewardButton : MonoBehaviour
{
    public SignUp.rowIds type;

    private BrivaVia.RewardPath RewardPath { get { return BrivaVia.Lantelin.SignUp.RewardPath; } }

    private SignUpRewardButtonUI ui;
    private SignUpRewardButtonUI UI
    {
        get
        {
            if (ui == null)
            {
                ui = GetComponent<SignUpRewardButtonUI>();
            }

            return ui;
        }
    }

    private SignUpRow dataRow;
    private SignUpRow DataRow
    {
        get
        {
            // Fetched once and cached, so later changes to type are not picked up.
            if(dataRow == null)
            {
                dataRow = Google2u.SignUp.Instance.GetRow(type);
            }

            return dataRow;
        }
    }

    private int Day
    {
        get
        {
            return DataRow._Day;
        }
    }

    private SignUpRewardType RewardType
    {
        get
        {
            // Parsed from the row's text on every access. A value other than GOLD, GEMS or MAGE
            // makes Enum.Parse throw.
            return (SignUpRewardType) Enum.Parse(typeof(SignUpRewardType), DataRow._RewardType);
        }
    }

    private int RewardAmount
    {
        get
        {
            return DataRow._RewardAmount;
        }
    }

    private enum SignUpRewardType
    {
        GOLD,
        GEMS,
        MAGE
    }

    private void Start()
    {
        RewardPath.CurrentRewardChangedEvent += Refresh;
        RewardPath.CurrentRewardClaimedEvent += Refresh;

        Refresh();
    }

    private void OnDestroy()
    {
        // Checks the sign-up holder first, because RewardPath reads through it.
        if (BrivaVia.Lantelin.SignUp != null)
        {
            RewardPath.CurrentRewardChangedEvent -= Refresh;
            RewardPath.CurrentRewardClaimedEvent -= Refresh;
        }
    }

    private void Refresh()
    {
        UI.SetDay(Day);

        RefreshReward();

        // Days are 1-based while reward indices are 0-based, so Day 3 maps to index 2. Being
        // claimed takes priority over being the current reward.
        if (RewardPath.IsRewardClaimed(Day - 1))
        {
            UI.SetClaimed();
        }
        else if (RewardPath.CurrentReward == (Day - 1))
        {
            UI.SetClaimable();
        }
        else
        {
            UI.SetUnclaimable();
        }
    }

    private void RefreshReward()
    {
        if(RewardType == SignUpRewardType.GOLD)
        {
            UI.ShowGoldReward(RewardAmount);
        }

        if(RewardType == SignUpRewardType.GEMS)
        {
            UI.ShowGemsReward(RewardAmount);
        }

        if(RewardType == SignUpRewardType.MAGE)
        {
            UI.ShowMageReward();
        }
    }

    public void Tapped()
    {
        // Repeats the claimable test from Refresh, so a tap on a claimed or non-current day
        // changes nothing.
        if(RewardPath.IsRewardClaimed(Day - 1) == false && RewardPath.CurrentReward == (Day - 1))
        {
            RewardPath.ClaimCurrentReward();
            DoReward();
        }
    }

    private void DoReward()
    {
        if(RewardType == SignUpRewardType.GOLD)
        {
            // Gold and gems follow the same steps: add to the balance, show the reward panel, then
            // log the amount under a source-specific event name.
            Currency.Gold.Amount += RewardAmount;
            RewardPanel.Instance.ShowGold(RewardAmount, "Daily Goodies");

            var eventName = "Gold.Source.SignUp";
            var eventData = new Dictionary<string, object>();
            eventData.Add("Amount", RewardAmount);
            Analytics.CustomEvent(eventName, eventData);
        }

        if (RewardType == SignUpRewardType.GEMS)
        {
            Currency.Gems.Amount += RewardAmount;
            RewardPanel.Instance.ShowGems(RewardAmount, "Daily Goodies");

            var eventName = "Gems.Source.SignUp";
            var eventData = new Dictionary<string, object>();
            eventData.Add("Amount", RewardAmount);
            Analytics.CustomEvent(eventName, eventData);
        }

        if(RewardType == SignUpRewardType.MAGE)
        {
            
        }
    }
}
