/*
 * Runs a time-limited starter pack offer: once the player has found a treasure, the offer opens
 * for 24 hours, is shown through a panel and a button, and closes when it expires or is bought.
 * Offer state lives in three fields that Load fills from the game saver on first use and Save
 * writes back after each change. Refresh is the central step: it opens or expires the offer, then
 * shows the button only when the in-app merchant initialized successfully and the offer is live.
 * Purchase and restore callbacks from the billing plugin lead to GrantStarterPack, which credits
 * currency, closes the offer and reports analytics.
 */
using UnityEngine;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using CodeStage.AntiCheat.ObscuredTypes;
using Lantelin = BrivaVia.Lantelin;

public class StarterPackPanel : MonoBehaviour
{
    public GameObject panel;
    public GameObject starterPackButton;
    public StarterPackCountdown starterPackButtonCountdownLabel;
    public StarterPackCountdown countdownLabel;
    public string starterPackProductID = "com.brivavia.dl.starterpack";
    private bool inAppsReady = false;
    private bool initialized = false;
    /// <summary>
    /// Offer lifetime is 60 * 24 = 1440 minutes, one day from the moment the offer opens.
    /// </summary>
    private double offerDurationMinutes = (60.0*24);
    /// <summary>
    /// The two flags together form the state: neither set means not yet offered, only Offered means
    /// live, and both means finished by expiry or purchase.
    /// </summary>
    private ObscuredBool starterPackOffered = false;
    private ObscuredBool starterPackDone = false;
    /// <summary>
    /// Stays at MaxValue until the offer opens, so the expiry check cannot trip before a real end
    /// time is set.
    /// </summary>
    private System.DateTime starterPackEndsTime = System.DateTime.MaxValue;

    /// <summary>
    /// Guards Load so saved state is read only once; the public entry points call this first
    /// because they may run before Start.
    /// </summary>
    private void Initialize()
    {
        if(!initialized)
        {
            initialized = true;
            Load ();
            Refresh();
        }
    }

    private void OnDisable()
    {
        Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
        Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
    }

    void Start()
    {
        Initialize();
        Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
        Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;

        // The button stays hidden until this callback reports success, because Refresh requires
        // inAppsReady.
        InAppMerchant.Instance.CallAfterInAppMerchantIsInitialized(InAppMerchantInitialized);
    }

    void InAppMerchantInitialized(bool initSuccessful)
    {
        inAppsReady = initSuccessful;
        Refresh ();
    }

    public void Show()
    {
        Initialize();
        Refresh();
        panel.SetActive(true);
        countdownLabel.Refresh();
    }

    public void Hide()
    {
        panel.SetActive(false);
    }

    /// <summary>
    /// ProcessOfferBegin and ProcessOfferEnd call Refresh again after changing state; the recursion
    /// stops because the flag each one sets makes its own condition false on the next pass.
    /// </summary>
    void Refresh()
    {
        ProcessOfferBegin();
        ProcessOfferEnd();
        if(inAppsReady && starterPackOffered && !starterPackDone)
        {
            starterPackButton.SetActive(true);
            starterPackButtonCountdownLabel.Refresh();
        }
        else
        {
            starterPackButton.SetActive(false);
        }
    }

    void ProcessOfferBegin()
    {
        // Opens once the overall treasure count is at least one; later calls do nothing because
        // starterPackOffered is then true.
        if(!starterPackOffered && Lantelin.Stats.TreasuresFound.Overall > 0)
        {
            starterPackOffered = true;
            starterPackEndsTime = System.DateTime.Now.AddMinutes(offerDurationMinutes);
            Save();
            Refresh ();
        }
    }

    void ProcessOfferEnd()
    {
        // Expires only a live offer whose end time has passed; Compare returns a negative value
        // when the end time is earlier than now.
        if (starterPackOffered && !starterPackDone && (System.DateTime.Compare(starterPackEndsTime, System.DateTime.Now) < 0))
        {
            starterPackDone = true;
            Save ();
            Refresh ();
            Hide();
        }
    }

    /// <summary>
    /// Runs the expiry check first so callers never see an offer as live after its end time.
    /// </summary>
    public bool IsOfferOn()
    {
        Initialize();
        ProcessOfferEnd();
        return starterPackOffered && !starterPackDone;
    }

    public int GetOfferRemainingSeconds()
    {
        Initialize();
        if(IsOfferOn())
        {
            // Rounds the remaining time to whole seconds, so 90.4 s left returns 90; -1 means
            // there is no live offer.
            return Mathf.RoundToInt((float)starterPackEndsTime.Subtract(System.DateTime.Now).TotalSeconds);
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Clears both flags so the next Refresh treats the player as never offered; if they have
    /// already found a treasure, the offer reopens at once with a fresh 24-hour window.
    /// </summary>
    public void ReactivateStarterPack()
    {
        starterPackOffered = false;
        starterPackDone = false;
        Save();
        Refresh();
    }

    public void BuyTapped()
    {
        // The outcome arrives later through OnDidFinishTransaction, not as a return value here.
        NPBinding.Billing.BuyProduct(InAppMerchant.Instance.GetBillingProduct(starterPackProductID));
    }

    void OnDidFinishTransaction(BillingTransaction _transaction)
    {
        if (_transaction != null)
        {
            if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS)
            {
                if (_transaction.TransactionState == eBillingTransactionState.PURCHASED)
                {
                    // Any verified purchase removes ads, whatever product was bought; only the
                    // starter pack product ID also grants the pack.
                    Player.Instance.AdsRemoved = true;
                    if (_transaction.ProductIdentifier.Equals(starterPackProductID))
                    {
                        GrantStarterPack();
                    }
                }
                else
                {
                    Debug.LogWarning("StarterPackPanel - OnDidFinishTransaction() - TransactionState is not PURCHASED");
                }
            }
            else
            {
                Debug.LogWarning("StarterPackPanel - OnDidFinishTransaction() - VerificationState is not SUCCESS");
            }
        }
        else
        {
            Debug.LogWarning("StarterPackPanel - OnDidFinishTransaction() - transaction is null");
        }
    }

    void OnDidFinishRestoringPurchases(BillingTransaction[] _transactions, string _error)
    {
        Debug.LogWarning(string.Format("Received restore purchases response. Error = {0}.", _error));
        if (_transactions != null)
        {
            Debug.Log(string.Format("Count of transaction information received = {0}.", _transactions.Length));
            if(_transactions.Length > 0)
            {
                // Grants the pack at most once per restore response, even when several restored
                // transactions carry the starter pack ID.
                bool starterPackRestored = false;
                foreach(BillingTransaction transaction in _transactions)
                {
                    // Null or unverified entries are skipped so that one bad entry does not stop
                    // the rest from being processed.
                    if (transaction == null || transaction.VerificationState != eBillingTransactionVerificationState.SUCCESS)
                    {
                        Debug.LogWarning("StarterPackPanel - OnDidFinishRestoringPurchases() - VerificationState is not SUCCESS");
                        continue;
                    }
                    Player.Instance.AdsRemoved = true;
                    if (!starterPackRestored && transaction.ProductIdentifier.Equals(starterPackProductID))
                    {
                        starterPackRestored = true;
                        GrantStarterPack();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Credits 100000 gold and 1250 gems each time it runs. It marks the offer done and saves
    /// before hiding the panel and showing the rewards, then sends one analytics event per currency
    /// plus one for the purchase.
    /// </summary>
    void GrantStarterPack()
    {
        Lantelin.Currency.Gold.Amount += 100000;
        Lantelin.Currency.Gems.Amount += 1250;
        starterPackDone = true;
        Save();
        Refresh();
        Hide();
        RewardPanel.Instance.ShowGold(100000, "Cranking up");
        RewardPanel.Instance.ShowGems(1250, "Cranking up");
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("Amount", 1250);
        UnityEngine.Analytics.Analytics.CustomEvent("Gems.Source.StarterPack", eventData);
        eventData = new Dictionary<string, object>();
        eventData.Add("Amount", 100000);
        UnityEngine.Analytics.Analytics.CustomEvent("Gold.Source.StarterPack", eventData);
        eventData = new Dictionary<string, object>();
        eventData.Add("Type", "StarterPack");
        UnityEngine.Analytics.Analytics.CustomEvent("InApp.Bought", eventData);
    }


    void Save()
    {
        Lantelin.Saver.Game.Save<bool>(starterPackOffered, "StarterPack.Offered");
        Lantelin.Saver.Game.Save<bool>(starterPackDone, "StarterPack.Done");
        // ToBinary stores the DateTime kind along with the ticks, so FromBinary in Load restores
        // the same local end time.
        Lantelin.Saver.Game.Save<long>(starterPackEndsTime.ToBinary(), "StarterPack.EndTime");
    }

    void Load()
    {
        // Each key is read only if it exists; a missing key leaves the field default, so a fresh
        // save starts with no offer and an end time of MaxValue.
        if (Lantelin.Saver.Game.Exists("StarterPack.Offered"))
        {
            starterPackOffered = Lantelin.Saver.Game.Load<bool>("StarterPack.Offered");
        }
        
        if (Lantelin.Saver.Game.Exists("StarterPack.Done"))
        {
            starterPackDone = Lantelin.Saver.Game.Load<bool>("StarterPack.Done");
        }
        
        if (Lantelin.Saver.Game.Exists("StarterPack.EndTime"))
        {
            starterPackEndsTime = System.DateTime.FromBinary(Lantelin.Saver.Game.Load<System.Int64>("StarterPack.EndTime"));
        }
    }
}
