/*
 * Shop button for one gem pack, chosen by buyOption as an index into the MerchantGems arrays. It
 * shows the pack size, doubled and drawn in the first-purchase colours with the double badge until
 * that pack's first purchase is done. A bonus label appears when server custom data turns a sale
 * on, and tapping forwards to MerchantGems.BuyGems.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using BrivaVia;
using static BrivaVia.Lantelin;

public class BuyGemsButton : MonoBehaviour
{
    public int buyOption;
    public Text gemsAmountText;
    public Outline gemsAmountOutline;
    public Text gemsBonusAmountText;
    public GameObject gemsBonusAmountGO;
    public Text dollarPriceText;
    public GameObject doubleGO;
    public Color normalText;
    public Color normalOutline;
    public Color firstPurchaseText;
    public Color firstPurchaseOutline;

    public MerchantGems gemsMerchant;

    void Start()
    {
        Refresh();
        StartCoroutine(RefreshSales());
    }

    public void Refresh()
    {
        // Example: a 360 pack not yet bought shows 720 in the first-purchase colours; after its
        // first purchase it shows 360 in the normal ones. The sale multiplier is not applied here.
        int amount = IsFirstPurchaseDone(buyOption) ? gemsMerchant.gemsAmounts[buyOption] : 2 * gemsMerchant.gemsAmounts[buyOption];
        Color amountColor = IsFirstPurchaseDone(buyOption) ? normalText : firstPurchaseText;
        Color amountOutlineColor = IsFirstPurchaseDone(buyOption) ? normalOutline : firstPurchaseOutline;

        gemsAmountText.text = Utils.GetFormatedAmount(amount);
        gemsAmountText.color = amountColor;
        gemsAmountOutline.effectColor = amountOutlineColor;

        dollarPriceText.text = gemsMerchant.dollarPrices[buyOption];

        doubleGO.SetActive(!IsFirstPurchaseDone(buyOption));
    }

    /// <summary>
    /// Waits one frame at a time until custom data stops loading, then runs once; it is started
    /// only from Start, so Refresh does not update the bonus label.
    /// </summary>
    IEnumerator RefreshSales()
    {
        while (BrivaVia.Lantelin.Social.Server.CustomData.LoadingCustomData)
            yield return 0;

        if (BrivaVia.Lantelin.Social.Server.CustomData.IsReady)
        {
            if (BrivaVia.Lantelin.Social.Server.CustomData.Data.custom_bools[0])
            {
                float saleMultiplier = BrivaVia.Lantelin.Social.Server.CustomData.Data.custom_floats[0];
                // Example: 360 gems with multiplier 1.5 rounds to 540, a bonus of 180, shown as
                // +360 while the first purchase is pending, matching the doubling in
                // MerchantGems.AwardGems.
                int saleGemsAmount = Mathf.RoundToInt(gemsMerchant.gemsAmounts[buyOption] * saleMultiplier);
                int bonusGemsAmount = saleGemsAmount - gemsMerchant.gemsAmounts[buyOption];
                bonusGemsAmount = IsFirstPurchaseDone(buyOption) ? bonusGemsAmount : 2 * bonusGemsAmount;

                gemsBonusAmountText.text = '+' + Utils.GetFormatedAmount(bonusGemsAmount);
                gemsBonusAmountGO.SetActive(true);
            }
        }
    }

    public void Tapped()
    {
        gemsMerchant.BuyGems(buyOption);
    }

    /// <summary>
    /// Maps options 0 to 5 to the player's first-purchase flags; an unknown option logs a warning
    /// and counts as done, so no doubling is shown for it.
    /// </summary>
    private bool IsFirstPurchaseDone(int option)
    {
        switch (option)
        {
            case 0:
                return Player.Instance.FirstPurchase70Done;
            case 1:
                return Player.Instance.FirstPurchase360Done;
            case 2:
                return Player.Instance.FirstPurchase750Done;
            case 3:
                return Player.Instance.FirstPurchase1550Done;
            case 4:
                return Player.Instance.FirstPurchase4000Done;
            case 5:
                return Player.Instance.FirstPurchase8200Done;
            default:
                Debug.LogWarning("Unknown option: " + option);
                return true;
        }
    }
}
