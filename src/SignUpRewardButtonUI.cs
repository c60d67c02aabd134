/*
 * Shows one sign-up reward tile. After any Show call, exactly one of the gold, gems and mage
 * reward objects is active, and a canvas group sets the tile's claim state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignUpRewardButtonUI : MonoBehaviour
{
    public GameObject claimedGO;
    public Text dayText;
    public GameObject goldReward;
    public Text goldAmount;
    public GameObject gemsReward;
    public Text gemsAmount;
    public GameObject mageReward;
    public CanvasGroup cGroup;

    public void ShowGoldReward(int amount)
    {
        goldReward.SetActive(true);
        goldAmount.text = "" + amount;
        gemsReward.SetActive(false);
        mageReward.SetActive(false);
    }

    public void ShowGemsReward(int amount)
    {
        goldReward.SetActive(false);
        gemsReward.SetActive(true);
        gemsAmount.text = "" + amount;
        mageReward.SetActive(false);
    }

    public void ShowMageReward()
    {
        goldReward.SetActive(false);
        gemsReward.SetActive(false);
        mageReward.SetActive(true);
    }

    public void SetDay(int day)
    {
        dayText.text = "Day " + day;
    }

    /// <summary>
    /// Claimed and claimable tiles both stay fully opaque; they differ in the claimed marker and in
    /// whether the group accepts input.
    /// </summary>
    public void SetClaimed()
    {
        claimedGO.SetActive(true);
        cGroup.alpha = 1;
        cGroup.interactable = false;
    }

    public void SetClaimable()
    {
        claimedGO.SetActive(false);
        cGroup.alpha = 1;
        cGroup.interactable = true;
    }

    public void SetUnclaimable()
    {
        claimedGO.SetActive(false);
        // Dimmed to three quarters opacity for a day that is neither claimed nor current.
        cGroup.alpha = 0.75f;
        cGroup.interactable = false;
    }
}
