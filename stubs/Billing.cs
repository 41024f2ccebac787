// Stand-in for the Google in-app billing plug-in, written from the store's calls. Nothing is ever
// paid here: init reports billing supported, an inventory query finds no purchases (and a sku for
// each asked id), a purchase fails and so does a consume. A test that needs a paid purchase raises
// the manager's success events itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
    public override string ToString() { return "purchase " + productId; }
}

public class GoogleSkuInfo
{
    public string productId;
    public override string ToString() { return "sku " + productId; }
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
    internal static void InventoryFound(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
    }
    internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
    internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}

public static class GoogleIAB
{
    public static void init(string publicKey)
    {
        Engine.Log("Billing: init");
        // Here the event is raised before init returns, while the plug-in raises it later from the
        // device, so only handlers added before the call see it.
        GoogleIABManager.BillingSupported();
    }

    public static void queryInventory(string[] skus)
    {
        Engine.Log("Billing: query inventory " + string.Join(", ", skus));
        GoogleIABManager.InventoryFound(new List<GooglePurchase>(), skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
    }

    public static void purchaseProduct(string sku)
    {
        Engine.Log("Billing: purchase " + sku);
        GoogleIABManager.PurchaseFailed("not paid: " + sku);
    }

    public static void consumeProduct(string sku)
    {
        Engine.Log("Billing: consume " + sku);
        GoogleIABManager.ConsumeFailed("not owned: " + sku);
    }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            IEnumerable items = obj as IEnumerable;
            Debug.Log(items == null ? obj : "[" + string.Join(", ", items.Cast<object>()) + "]");
        }
    }
}
