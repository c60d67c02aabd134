using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gambler's wheel: a spin costs gold, the casino's jackpot spins, and the item it stops on
/// pays its gold.
/// </summary>
public class GamblersWheel : MonoBehaviour
{
    public GameObject panel;
    public Text messageText;
    public Text resultText;

    public int spinPrice = 50;
    public int numberOfSpins = 8;
    /// <summary>
    /// The gold each item of the jackpot pays, by item index.
    /// </summary>
    public int[] itemGoldRewards;

    private bool spinning;

    public void Show(bool initialize)
    {
        if (initialize)
        {
            spinning = false;
            resultText.text = string.Empty;
        }
        messageText.text = string.Empty;
        AudioMaster.Instance.PlayPanelShown();
        panel.SetActive(true);
    }

    public void Spin()
    {
        if (spinning)
        {
            return;
        }

        if (BrivaVia.Lantelin.Currency.Gold.Amount < spinPrice)
        {
            messageText.text = "Not enough gold";
            return;
        }

        BrivaVia.Lantelin.Currency.Gold.Amount -= spinPrice;
        AudioMaster.Instance.PlayCurrencySpend();
        spinning = true;
        messageText.text = string.Empty;
        BrivaVia.Lantelin.Casino.Jackpot.Spin(numberOfSpins, OnSpin);
    }

    private void OnSpin(int spin, int spinsCount, int item)
    {
        resultText.text = "" + itemGoldRewards[item];

        if (spin == spinsCount - 1)
        {
            BrivaVia.Lantelin.Currency.Gold.Amount += itemGoldRewards[item];
            spinning = false;
        }
    }

    public void Hide()
    {
        panel.SetActive(false);
    }
}
