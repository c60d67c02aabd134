/*
 * Options panel controller: it shows the mute state, opens the code redeemer panel only when
 * server custom data enables redeemable codes, applies the rewards the redeemer reports by type
 * code, and flips the developer panel when the redeemer asks.
 */
using UnityEngine;
using System.Collections;
using BrivaVia;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class Options : MonoBehaviour
{
    public GameObject panel;
    public CodeRedeemerPanel codeRedeemerPanel;
    public GameObject devModePanel;
    public Toggle muteToggle;
    public StarterPackPanel starterPackPanel;

    private bool redeemableCodesEnabled;

    private CustomData CustomData { get { return Lantelin.Social.Server.CustomData; } }

    void Start()
    {
        codeRedeemerPanel.OnCodeReward += ApplyCodeReward;
        codeRedeemerPanel.DevModeToggled += ToggleDevMode;

        StartCoroutine(ResolveRedeemableCodes());
    }

    /// <summary>
    /// The flag stays false until custom data is ready with its second custom bool set, so a Show
    /// called earlier, or called when no data arrived, leaves the redeemer hidden.
    /// </summary>
    private IEnumerator ResolveRedeemableCodes()
    {
        // The CustomData call might still be in progress, so lets wait here till its done
        codeRedeemerPanel.Hide();
        while (CustomData.LoadingCustomData)
            yield return 0;

        if (CustomData.IsReady)
        {
            redeemableCodesEnabled = CustomData.Data.custom_bools[1];
        }
    }

    public void Show()
    {
        muteToggle.isOn = AudioMaster.Instance.AudioMuted;

        panel.SetActive(true);

        if (redeemableCodesEnabled)
            codeRedeemerPanel.Show();
    }

    public void Hide()
    {
        codeRedeemerPanel.Hide();

        panel.SetActive(false);
    }

    /// <summary>
    /// Type codes: 0 adds gems, 1 adds gold, 2 removes ads, 3 grants double gold, 4 reactivates the
    /// starter pack and 5 sets MaxDungeon; unknown codes log a warning and grant nothing.
    /// rewardAmount is ignored for codes 2 to 4.
    /// </summary>
    private void ApplyCodeReward(int rewardType, int rewardAmount)
    {
        switch (rewardType)
        {
            case 0:
                Lantelin.Currency.Gems.Amount += rewardAmount;
                RewardPanel.Instance.ShowGems(rewardAmount, "Loot");
                Analytics.CustomEvent("Gems.Source.RedeemableCodes", new Dictionary<string, object>
                    {
                        {"Amount", rewardAmount}
                    });
                break;
            case 1:
                Lantelin.Currency.Gold.Amount += rewardAmount;
                RewardPanel.Instance.ShowGold(rewardAmount, "Loot");
                Analytics.CustomEvent("Gold.Source.RedeemableCodes", new Dictionary<string, object>
                    {
                        {"Amount", rewardAmount}
                    });
                break;
            case 2:
                Player.Instance.AdsRemoved = true;
                break;
            case 3:
                Player.Instance.DoubleGold = true;
                break;
            case 4:
                starterPackPanel.ReactivateStarterPack();
                break;
            case 5:
                // Replaces the value rather than adding to it, unlike CheatAddMaxDungeon.
                Player.Instance.MaxDungeon = rewardAmount;
                break;

            default:
                Debug.LogWarning("Unknown RewardType: " + rewardType + ". No reward applied.");
                break;
        }
    }

    private void ToggleDevMode()
    {
        devModePanel.SetActive(!devModePanel.activeSelf);
    }

    /// <summary>
    /// Adds to the current value, so a negative amount lowers it.
    /// </summary>
    public void CheatAddMaxDungeon(int amount)
    {
        Player.Instance.MaxDungeon = Player.Instance.MaxDungeon + amount;
    }
}
