// Stand-in for the Google Play in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase).
// Billing is not rebuilt: every purchase answers unpaid through purchaseFailedEvent. Nothing here
// raises purchaseSucceededEvent; only a test's own call of that delegate does.
using System;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
    public string developerPayload;
}

public static class GoogleIABManager
{
    public static Action<GooglePurchase> purchaseSucceededEvent;
    public static Action<string> purchaseFailedEvent;
}

public static class GoogleIAB
{
    public static void init(string publicKey) { Debug.Log("GoogleIAB.init"); }

    public static void purchaseProduct(string sku)
    {
        Debug.Log("GoogleIAB.purchaseProduct " + sku + ": not paid");
        if (GoogleIABManager.purchaseFailedEvent != null) GoogleIABManager.purchaseFailedEvent(sku);
    }

    public static void consumeProduct(string sku) { Debug.Log("GoogleIAB.consumeProduct " + sku); }
}
