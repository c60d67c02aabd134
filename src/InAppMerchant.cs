/*
 * Sends one product request at Start and records the outcome when the billing plugin reports back.
 * Callers who ask before then are queued, and all of them get the success flag when the response
 * arrives; later callers are answered at once, inside their own call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;

/// <summary>
/// Starts billing with the shop's product ids. Scripts that need the products wait for it through
/// CallAfterInAppMerchantIsInitialized.
/// </summary>
public class InAppMerchant : MonoBehaviour
{
    private static InAppMerchant instance = null;
    public static InAppMerchant Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(InAppMerchant)) as InAppMerchant;
            }
            return instance;
        }
    }

    public string[] productIDs;

    private BillingProduct[] billingProducts = new BillingProduct[0];
    private bool initialized;
    private bool initSuccessful;
    private List<Action<bool>> waitingCallbacks = new List<Action<bool>>();

    void Start()
    {
        // The handler is attached before the request is sent so that the answer cannot be missed;
        // OnDestroy detaches it from the static event.
        Billing.DidFinishProductsRequestEvent += OnDidFinishProductsRequest;
        NPBinding.Billing.RequestForBillingProducts(productIDs);
    }

    void OnDestroy()
    {
        Billing.DidFinishProductsRequestEvent -= OnDidFinishProductsRequest;
    }

    private void OnDidFinishProductsRequest(BillingProduct[] products, string error)
    {
        // A failed request still counts as initialized, so callbacks run with false and are not
        // retried; the products stay empty if none arrive.
        initialized = true;
        initSuccessful = string.IsNullOrEmpty(error);
        if (products != null)
        {
            billingProducts = products;
        }

        foreach (var callback in waitingCallbacks)
        {
            callback(initSuccessful);
        }
        waitingCallbacks.Clear();
    }

    public void CallAfterInAppMerchantIsInitialized(Action<bool> callback)
    {
        if (initialized)
        {
            callback(initSuccessful);
        }
        else
        {
            waitingCallbacks.Add(callback);
        }
    }

    public BillingProduct GetBillingProduct(string productID)
    {
        foreach (var product in billingProducts)
        {
            if (product.ProductIdentifier == productID)
            {
                return product;
            }
        }
        // Null for an unknown id, and for any id before the response has arrived.
        return null;
    }
}
