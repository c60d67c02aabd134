// Stand-in for VoxelBusters' native billing (the app store's billing service is not rebuilt): it
// answers unpaid. A purchase ends FAILED, a restore brings nothing and nothing is purchased, unless
// a test's own call marks a product paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eBillingTransactionState { PURCHASED, FAILED, RESTORED }

    public enum eBillingTransactionVerificationState { NOT_CHECKED, SUCCESS, FAILED }

    public class BillingProduct
    {
        public string ProductIdentifier { get; internal set; }
    }

    public class BillingTransaction
    {
        public string ProductIdentifier { get; internal set; }
        public eBillingTransactionState TransactionState { get; internal set; }
        public eBillingTransactionVerificationState VerificationState { get; internal set; }
    }

    public class Billing
    {
        public delegate void RequestForBillingProductsCompletion(BillingProduct[] products, string error);
        public delegate void BuyProductCompletion(BillingTransaction transaction);
        public delegate void RestorePurchasesCompletion(BillingTransaction[] transactions, string error);

        public static event RequestForBillingProductsCompletion DidFinishProductsRequestEvent;
        public static event BuyProductCompletion DidFinishProductPurchaseEvent;
        public static event RestorePurchasesCompletion DidFinishRestoringPurchasesEvent;

        readonly HashSet<string> paid = new HashSet<string>();

        static Billing()
        {
            Engine.ResetHooks.Add(() =>
            {
                DidFinishProductsRequestEvent = null;
                DidFinishProductPurchaseEvent = null;
                DidFinishRestoringPurchasesEvent = null;
                NPBinding.Billing.paid.Clear();
            });
        }

        /// <summary>For tests only: the store will answer that this product was paid.</summary>
        public void MarkPaidForTest(string productIdentifier) { paid.Add(productIdentifier); }

        public void RequestForBillingProducts(string[] productIdentifiers)
        {
            var products = productIdentifiers.Select(id => new BillingProduct { ProductIdentifier = id }).ToArray();
            // The answer arrives before this call returns, with only identifiers set and never an
            // error, unlike the real plugin, which asks the store and answers later.
            DidFinishProductsRequestEvent?.Invoke(products, null);
        }

        public void BuyProduct(BillingProduct product)
        {
            bool isPaid = product != null && paid.Contains(product.ProductIdentifier);
            Debug.Log("Billing: purchase of " + product?.ProductIdentifier + (isPaid ? " paid" : " failed"));
            DidFinishProductPurchaseEvent?.Invoke(new BillingTransaction
            {
                ProductIdentifier = product?.ProductIdentifier,
                TransactionState = isPaid ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED,
                VerificationState = isPaid ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.NOT_CHECKED,
            });
        }

        public bool IsProductPurchased(BillingProduct product) { return product != null && paid.Contains(product.ProductIdentifier); }

        public void RestorePurchases()
        {
            DidFinishRestoringPurchasesEvent?.Invoke(paid.Select(id => new BillingTransaction
            {
                ProductIdentifier = id,
                TransactionState = eBillingTransactionState.RESTORED,
                VerificationState = eBillingTransactionVerificationState.SUCCESS,
            }).ToArray(), null);
        }
    }

    public static class NPBinding
    {
        public static readonly Billing Billing = new Billing();
    }
}
