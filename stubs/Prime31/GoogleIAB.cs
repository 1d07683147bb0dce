// Stand-in for Prime31's Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// Nothing is paid: a purchase fails unless the host allowed it (GoogleIAB.HostSetPurchase).
using System;
using System.Collections.Generic;

public class GooglePurchase
{
    public string productId;
    public string originalJson;
    public string signature;
}

public class GoogleSkuInfo
{
    public string productId;
    public string price;
}

// The plug-in's events (plain delegates here, so GoogleIAB can raise them).
public static class GoogleIABManager
{
    public static Action billingSupportedEvent;
    public static Action<string> billingNotSupportedEvent;
    public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static Action<string> queryInventoryFailedEvent;
    public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static Action<GooglePurchase> purchaseSucceededEvent;
    public static Action<string, int> purchaseFailedEvent;
    public static Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
    // The products the host allowed, with their prices.
    static Dictionary<string, string> prices = new Dictionary<string, string>();
    static Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();

    // Host side: lets purchases of the product succeed (and gives it a price for queryInventory), or not.
    public static void HostSetPurchase(string productId, bool allow, string price = "$0.99")
    {
        if (allow) prices[productId] = price;
        else prices.Remove(productId);
    }

    public static void HostReset()
    {
        prices.Clear();
        owned.Clear();
    }

    public static void init(string publicKey) => GoogleIABManager.billingSupportedEvent?.Invoke();

    // Owned purchases, and the details of the requested products that have a price.
    public static void queryInventory(string[] skus)
    {
        List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
        foreach (string sku in skus)
            if (prices.TryGetValue(sku, out string price)) infos.Add(new GoogleSkuInfo { productId = sku, price = price });
        GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(owned.Values), infos);
    }

    public static void purchaseProduct(string sku, string developerPayload = "")
    {
        if (owned.ContainsKey(sku)) { GoogleIABManager.purchaseFailedEvent?.Invoke("Unable to buy item (response: 7:Item Already Owned)", 7); return; }
        if (!prices.ContainsKey(sku)) { GoogleIABManager.purchaseFailedEvent?.Invoke("User canceled. (response: 1:User Canceled)", 1); return; }
        GooglePurchase p = new GooglePurchase { productId = sku, originalJson = "{\"productId\":\"" + sku + "\",\"developerPayload\":\"" + developerPayload + "\"}", signature = "" };
        owned[sku] = p;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent?.Invoke(p.originalJson, p.signature);
        GoogleIABManager.purchaseSucceededEvent?.Invoke(p);
    }

}
