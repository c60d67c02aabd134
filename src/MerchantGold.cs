/*
 * Gem-to-gold exchange: Buy deducts the option's gem price, records the spend, adds the matching
 * gold and shows the reward, or opens the gem store when the player cannot afford it.
 */
using UnityEngine;
using UnityEngine.UI;
using BrivaVia;
using static BrivaVia.Lantelin;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class MerchantGold : MonoBehaviour
{
    public int[] gemsPrices;
    public int[] goldAmounts;

    public void Buy(int option)
    {
        // Holding exactly the price is enough: 50 gems buys a 50-gem option and leaves 0.
        if (Lantelin.Currency.Gems.Amount >= gemsPrices[option])
        {
            Lantelin.Currency.Gems.Amount -= gemsPrices[option];
            Stats.GemsSpend.Add(gemsPrices[option]);
            Lantelin.Currency.Gold.Amount += goldAmounts[option];

            RewardPanel.Instance.ShowGold(goldAmounts[option], "Loot");
            AudioMaster.Instance.PlayCurrencySpend();

            Analytics.CustomEvent("Gold.Source.Merchant", new Dictionary<string, object>
                {
                    {"Amount", goldAmounts[option]}
                });
        }
        else
        {
            MMManager.Instance.Gui.ShowMerchantGemsPanel();
        }
    }
}
