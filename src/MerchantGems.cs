/*
 * Runs the real-money store: it subscribes to the billing plugin's purchase and restore events,
 * swaps the error panel for the store panel once InAppMerchant reports successful initialisation,
 * and starts purchases by product ID. Finished transactions are matched against the configured
 * product IDs and turned into gems, the double-gold upgrade or a loyalty card, after which the gem
 * buttons are refreshed so their first-purchase doubling stays current. Gem packs share one index
 * across productIDs, dollarPrices and gemsAmounts, and loyalty cards share one across the three
 * loyalty arrays.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using VoxelBusters;
using VoxelBusters.NativePlugins;
using BrivaVia;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class MerchantGems : MonoBehaviour
{
    /// <summary>
    /// Parallel to productIDs and gemsAmounts: index i in all three describes one gem pack, and
    /// BuyGemsButton and IsFirstPurchaseDone use the same index, 0 to 5.
    /// </summary>
    public string[] dollarPrices;
    public string[] productIDs;
    public int[] gemsAmounts;
    public string doubleGoldProductID;
    /// <summary>
    /// Parallel to loyaltyDollarPrices and loyaltyInitGemsAmounts; in AwardLoyaltyCard, index 0 to
    /// 3 selects the weekly, monthly, season or annual card.
    /// </summary>
    public string[] loyaltyCardsProductIDs;
    public string[] loyaltyDollarPrices;
    public int[] loyaltyInitGemsAmounts;
    public Text storeInfoText;
    public GameObject initPanel;
    public GameObject errorPanel;
    public GameObject doubleGoldButton;
    public GameObject restorePurchasesButton;
    public LoyaltyCardDescription loyaltyCardDescription;
    public LoyaltyPanel loyaltyPanel;

    public BuyGemsButton[] buyGemsButtons;

    /// <summary>
    /// Removes the handlers added in Start, so billing events stop reaching this component while it
    /// is disabled.
    /// </summary>
    void OnDisable()
    {
        Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
        Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
    }

    void Start()
    {
        // The error panel stays up until InAppMerchantInitialized reports success.
        initPanel.SetActive(false);
        errorPanel.SetActive(true);

        Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
        Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;
        // The initialisation result arrives through InAppMerchantInitialized, which may be called
        // after Start has returned.
        InAppMerchant.Instance.CallAfterInAppMerchantIsInitialized(InAppMerchantInitialized);

        StartCoroutine(RefreshSales());
    }

    /// <summary>
    /// Waits one frame at a time while custom data loads, then shows the first custom string as
    /// store info only when the first custom bool is set.
    /// </summary>
    IEnumerator RefreshSales()
    {
        while (BrivaVia.Lantelin.Social.Server.CustomData.LoadingCustomData)
            yield return 0;

        if (BrivaVia.Lantelin.Social.Server.CustomData.IsReady)
        {
            if (BrivaVia.Lantelin.Social.Server.CustomData.Data.custom_bools[0])
            {
                storeInfoText.text = BrivaVia.Lantelin.Social.Server.CustomData.Data.custom_strings[0];
                storeInfoText.enabled = true;
            }
        }
    }

    private void InAppMerchantInitialized(bool initSuccessful)
    {
        //open initiation panel only if all products have been initialized
        if (initSuccessful)
        {
            initPanel.SetActive(true);
            errorPanel.SetActive(false);

            // The double-gold button is offered only to players who do not already have
            // DoubleGold.
            doubleGoldButton.SetActive(!Player.Instance.DoubleGold);
            restorePurchasesButton.SetActive(true);

            Debug.Log("Init successful");
        }
        else
        {
            initPanel.SetActive(false);
            errorPanel.SetActive(true);

            Debug.Log("Init failed");
        }
    }

    //this method gets fired when IAP process completes
    private void OnDidFinishTransaction(BillingTransaction _transaction)
    {
        if (_transaction != null)
        {
            // Verify verification state is success
            if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS)
            {
                // Check state of transaction information
                // NOTE: Do note use transaction states eBillingTransactionState.DEFERRED and eBillingTransactionState.PURCHASING, as they are not meant to be used
                if (_transaction.TransactionState == eBillingTransactionState.PURCHASED)
                {
                    //disable ads
                    Player.Instance.AdsRemoved = true;

                    // Each list is checked in turn and every matching entry is awarded; a verified
                    // purchase sets AdsRemoved even when its ID matches none of them.
                    if (_transaction.ProductIdentifier.Equals(doubleGoldProductID))
                    {
                        AwardDoubleGold();
                    }

                    for (int i = 0; i < productIDs.Length; i++)
                    {
                        if (_transaction.ProductIdentifier.Equals(productIDs[i]))
                        {
                            AwardGems(i);
                        }
                    }
                    for (int i = 0; i < loyaltyCardsProductIDs.Length; i++)
                    {
                        if (_transaction.ProductIdentifier.Equals(loyaltyCardsProductIDs[i]))
                        {
                            AwardLoyaltyCard(i);
                        }
                    }

                    // The gem buttons are redrawn because AwardGems may have just set a
                    // first-purchase flag, which ends that pack's doubled display.
                    RefreshBuyGemsButtons();
                }
                else
                {
                    Debug.LogWarning("MerchantGems - OnDidFinishTransaction() - TransactionState is not PURCHASED");
                }
            }
            else
            {
                Debug.LogWarning("MerchantGems - OnDidFinishTransaction() - VerificationState is not SUCCESS");
            }
        }
        else
        {
            Debug.LogWarning("MerchantGems - OnDidFinishTransaction() - transaction is null");
        }
    }

    /// <summary>
    /// Only verified transactions count: null entries are skipped silently, and each remaining one
    /// sets AdsRemoved before its product ID is matched against double gold and the loyalty cards.
    /// </summary>
    void OnDidFinishRestoringPurchases(BillingTransaction[] _transactions, string _error)
    {
        Debug.LogWarning(string.Format("Received restore purchases response. Error = {0}.", _error));
        if (_transactions != null)
        {
            Debug.Log(string.Format("Count of transaction information received = {0}.", _transactions.Length));
            if (_transactions.Length > 0)
            {
                foreach (var _transaction in _transactions)
                {
                    if (_transaction == null)
                    {
                        continue;
                    }

                    if (_transaction.VerificationState != eBillingTransactionVerificationState.SUCCESS)
                    {
                        Debug.LogWarning("MerchantGems - OnDidFinishRestoringPurchases() - VerificationState is not SUCCESS");
                        continue;
                    }

                    Player.Instance.AdsRemoved = true;

                    if (_transaction.ProductIdentifier.Equals(doubleGoldProductID))
                    {
                        AwardDoubleGold();
                    }

                    // Gems are consumable and were already granted when they were bought
                    for (int i = 0; i < loyaltyCardsProductIDs.Length; i++)
                    {
                        if (_transaction.ProductIdentifier.Equals(loyaltyCardsProductIDs[i]))
                        {
                            AwardLoyaltyCard(i);
                        }
                    }
                }

                // Runs once after the loop, and only when at least one transaction came back.
                RefreshBuyGemsButtons();
            }
        }
    }

    /// <summary>
    /// Looks up the billing product for the card's ID and starts the platform purchase; the card
    /// itself is granted later, in OnDidFinishTransaction.
    /// </summary>
    public void BuyLoyaltyCard(int cardOption)
    {
        NPBinding.Billing.BuyProduct(InAppMerchant.Instance.GetBillingProduct(loyaltyCardsProductIDs[cardOption]));
    }

    /// <summary>
    /// As with BuyLoyaltyCard, nothing is granted here; AwardGems runs when OnDidFinishTransaction
    /// sees the completed purchase.
    /// </summary>
    public void BuyGems(int buyOption)
    {
        NPBinding.Billing.BuyProduct(InAppMerchant.Instance.GetBillingProduct(productIDs[buyOption]));
    }

    /// <summary>
    /// If the billing plugin already reports the product as owned, the upgrade is granted locally
    /// again instead of starting a new purchase.
    /// </summary>
    public void BuyDoubleGold()
    {
        if (NPBinding.Billing.IsProductPurchased(InAppMerchant.Instance.GetBillingProduct(doubleGoldProductID)))
        {
            AwardDoubleGold();
        }
        else
        {
            NPBinding.Billing.BuyProduct(InAppMerchant.Instance.GetBillingProduct(doubleGoldProductID));
        }
    }

    /// <summary>
    /// Results arrive through OnDidFinishRestoringPurchases.
    /// </summary>
    public void RestorePurchases()
    {
        NPBinding.Billing.RestorePurchases();
    }

    /// <summary>
    /// Sets the upgrade flag and hides its store button; a repeated call only repeats the flag, the
    /// log and the analytics event.
    /// </summary>
    private void AwardDoubleGold()
    {
        Player.Instance.DoubleGold = true;
        Debug.Log("Setting DoubleGold - TRUE");

        doubleGoldButton.SetActive(false);

        Analytics.CustomEvent("InApp.Bought", new Dictionary<string, object>
        {
            {"Type", "DoubleGold"}
        });
    }

    /// <summary>
    /// Order matters: base amount, then sale multiplier, then first-purchase doubling, which is
    /// checked before SetFirstPurchaseDone. Example: a 360 pack with multiplier 1.5 becomes 540,
    /// and 1080 on its first purchase, logged as type Gems_360_OT; later purchases give 540, logged
    /// as Gems_360.
    /// </summary>
    private void AwardGems(int option)
    {
        string bought = "Gems_" + gemsAmounts[option];

        int gemsAmount = gemsAmounts[option];
        if (BrivaVia.Lantelin.Social.Server.CustomData.IsReady)
        {
            if (BrivaVia.Lantelin.Social.Server.CustomData.Data.custom_bools[0])
            {
                float saleMultiplier = BrivaVia.Lantelin.Social.Server.CustomData.Data.custom_floats[0];
                gemsAmount = Mathf.RoundToInt(gemsAmount * saleMultiplier);
            }
        }


        if (!IsFirstPurchaseDone(option))
        {
            gemsAmount = 2 * gemsAmount;
            bought += "_OT";
        }

        SetFirstPurchaseDone(option);

        Debug.Log("Rewarding " + gemsAmount + " Gems... ");
        Lantelin.Currency.Gems.Amount += gemsAmount;
        RewardPanel.Instance.ShowGems(gemsAmount, "Blessing");
        Analytics.CustomEvent("Gems.Source.Merchant", new Dictionary<string, object>
            {
                {"Amount", gemsAmount}
            });

        Analytics.CustomEvent("InApp.Bought", new Dictionary<string, object>
            {
                {"Type", bought}
            });
    }

    /// <summary>
    /// Same mapping as BuyGemsButton.IsFirstPurchaseDone; an unknown option logs a warning and
    /// counts as done, so it is never doubled.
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

    /// <summary>
    /// Setter counterpart of IsFirstPurchaseDone; an unknown option only logs a warning.
    /// </summary>
    private void SetFirstPurchaseDone(int option)
    {
        switch (option)
        {
            case 0:
                Player.Instance.FirstPurchase70Done = true;
                break;
            case 1:
                Player.Instance.FirstPurchase360Done = true;
                break;
            case 2:
                Player.Instance.FirstPurchase750Done = true;
                break;
            case 3:
                Player.Instance.FirstPurchase1550Done = true;
                break;
            case 4:
                Player.Instance.FirstPurchase4000Done = true;
                break;
            case 5:
                Player.Instance.FirstPurchase8200Done = true;
                break;
            default:
                Debug.LogWarning("Unknown option: " + option);
                break;
        }
    }

    /// <summary>
    /// Grants the card's initial gems first, then registers the card with the loyalty panel by
    /// index; an index with no case in the switch logs a warning but keeps the gems already added.
    /// </summary>
    private void AwardLoyaltyCard(int cardOption)
    {
        int initGemsAmount = loyaltyInitGemsAmounts[cardOption];

        Debug.Log("Rewarding Initial Loyalty Gems: " + initGemsAmount);
        Lantelin.Currency.Gems.Amount += initGemsAmount;
        RewardPanel.Instance.ShowGems(initGemsAmount, "Loyalties");

        switch (cardOption)
        {
            case 0:
                loyaltyPanel.BuyWeeklyCard();

                Analytics.CustomEvent("InApp.Bought", new Dictionary<string, object>
                {
                    {"Type", "WeeklyCard"}
                });
                break;

            case 1:
                loyaltyPanel.BuyMonthlyCard();

                Analytics.CustomEvent("InApp.Bought", new Dictionary<string, object>
                    {
                        {"Type", "MonthlyCard"}
                    });
                break;
            case 2:
                loyaltyPanel.BuySeasonCard();

                Analytics.CustomEvent("InApp.Bought", new Dictionary<string, object>
                    {
                        {"Type", "SeasonCard"}
                    });
                break;
            case 3:
                loyaltyPanel.BuyAnnualCard();

                Analytics.CustomEvent("InApp.Bought", new Dictionary<string, object>
                    {
                        {"Type", "AnnualCard"}
                    });
                break;
            default:
                Debug.LogWarning("Unknown loyalty card option: " + cardOption);
                break;
        }

        // Sent for every card index, including ones the switch does not know.
        Analytics.CustomEvent("Gems.Source.Merchant.Loyalty", new Dictionary<string, object>
            {
                {"Amount", initGemsAmount}
            });
    }

    /// <summary>
    /// Hands the description the card's price, its initial gems and BuyLoyaltyCard as a delegate
    /// that takes a card index and starts the store purchase.
    /// </summary>
    public void ShowLoyaltyCardDescription(int cardOption)
    {
        loyaltyCardDescription.Show(cardOption, loyaltyDollarPrices[cardOption], loyaltyInitGemsAmounts[cardOption], BuyLoyaltyCard);
    }

    /// <summary>
    /// Iterates the inspector-assigned buttons, and each one redraws its amount and double badge
    /// from the current first-purchase flags.
    /// </summary>
    private void RefreshBuyGemsButtons()
    {
        foreach (BuyGemsButton buyGemsButton in buyGemsButtons)
        {
            buyGemsButton.Refresh();
        }
    }
}
