/*
 * Uses the panel's active state as a lock: Show displays at once only while the panel is hidden,
 * and otherwise queues a closure that repeats the same call. Hide releases the lock and runs the
 * oldest queued call, so rewards appear in arrival order: ShowGold(100) then ShowGems(5) shows the
 * gold first and the gems after one Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Shows one reward of gold or gems at a time. A reward that arrives while another is shown waits
/// until that one is hidden.
/// </summary>
public class RewardPanel : MonoBehaviour
{
    private static RewardPanel instance = null;
    public static RewardPanel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(RewardPanel)) as RewardPanel;
            }
            return instance;
        }
    }

    public GameObject panel;
    public Text titleText;
    public Text amountText;
    public GameObject goldIcon;
    public GameObject gemsIcon;

    private Queue<Action> waitingRewards = new Queue<Action>();

    public void ShowGold(int amount, string title)
    {
        Show(amount, title, true);
    }

    public void ShowGems(int amount, string title)
    {
        Show(amount, title, false);
    }

    private void Show(int amount, string title, bool gold)
    {
        if (panel.activeSelf)
        {
            waitingRewards.Enqueue(() => Show(amount, title, gold));
            return;
        }

        titleText.text = title;
        amountText.text = "" + amount;
        goldIcon.SetActive(gold);
        gemsIcon.SetActive(!gold);
        panel.SetActive(true);
    }

    public void Hide()
    {
        panel.SetActive(false);

        if (waitingRewards.Count > 0)
        {
            // Runs after the panel is deactivated, so the replayed Show passes its check and
            // displays instead of queueing again.
            waitingRewards.Dequeue()();
        }
    }
}
