/*
 * Holds a quest's display widgets and relays a claim tap to whoever subscribed to
 * ClaimTappedEvent. With no subscriber, the tap does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuestUI : MonoBehaviour
{
    public Text descriptionText;
    public EnergyBar progress;

    public GameObject rewardGems;
    public Text rewardGemsText;
    public GameObject rewardGold;
    public Text rewardGoldText;

    public GameObject claimedObject;
    public Button claimButton;
    public GameObject claimText;

    public event Action ClaimTappedEvent;

    /// <summary>
    /// Hides the whole progress bar object, not only its value.
    /// </summary>
    public void HideProgress()
    {
        progress.gameObject.SetActive(false);
    }

    public void ClaimedTapped()
    {
        if (ClaimTappedEvent != null)
        {
            ClaimTappedEvent();
        }
    }
}
