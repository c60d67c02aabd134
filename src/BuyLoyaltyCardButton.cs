/*
 * Loyalty card button that shows the card's price and, when tapped, opens that card's description
 * through MerchantGems instead of buying directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyLoyaltyCardButton : MonoBehaviour
{
    public int cardOption;
    public Text priceText;

    public MerchantGems gemsMerchant;

    void Start()
    {
        priceText.text = gemsMerchant.loyaltyDollarPrices[cardOption];
    }

    public void Tapped()
    {
        gemsMerchant.ShowLoyaltyCardDescription(cardOption);
    }
}
