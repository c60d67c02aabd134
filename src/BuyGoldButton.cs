/*
 * Shop button for one gold pack: Start writes the gold amount and gem price from MerchantGold's
 * arrays at index buyOption, and a tap calls MerchantGold.Buy.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyGoldButton : MonoBehaviour
{
    public int buyOption;
    public Text goldAmountText;
    public Text gemsPriceText;

    public MerchantGold goldMerchant;

    void Start()
    {
        goldAmountText.text = GetFormatedAmount(goldMerchant.goldAmounts[buyOption]);
        gemsPriceText.text = "" + goldMerchant.gemsPrices[buyOption];
    }

    private string GetFormatedAmount(int amount)
    {
        return string.Format("{0:N0}", amount);
    }

    public void Tapped()
    {
        goldMerchant.Buy(buyOption);
    }
}
