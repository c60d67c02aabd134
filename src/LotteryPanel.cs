using UnityEngine;
using UnityEngine.UI;
using System;
using BrivaVia;

/// <summary>
/// The lottery: each ticket hides one of the prizes, dealt from a deck so no prize repeats. The
/// first ticket taken wins.
/// </summary>
public class LotteryPanel : MonoBehaviour
{
    public GameObject panel;
    public Text prizeText;

    public int[] goldPrizes;

    private RandomDeck deck;
    private Action onDone;

    public void Show(Action onDone)
    {
        this.onDone = onDone;
        deck = RandomDeck.FromDeckSize(goldPrizes.Length, true);
        AudioMaster.Instance.PlayPanelShown();
        panel.SetActive(true);
    }

    public void TicketTapped()
    {
        int prize = goldPrizes[deck.Next()];
        Lantelin.Currency.Gold.Amount += prize;
        prizeText.text = "+" + prize;
        panel.SetActive(false);
        onDone();
    }
}
