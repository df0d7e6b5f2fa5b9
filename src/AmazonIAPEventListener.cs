using Amazon.InAppPurchasing;

/// <summary>
/// Hands the outcome of the Amazon purchase in progress to the callbacks that AdSDKHelper set, and
/// clears both, so that the next purchase can start.
/// </summary>
public class AmazonIAPEventListener
{
    public System.Action<string> PurchaseSuccessCallback;
    public System.Action<string> PurchaseFailCallback;

    public AmazonIAPEventListener()
    {
        AmazonIAP.purchaseSuccessfulEvent += (sku) => Finish(PurchaseSuccessCallback, sku);
        AmazonIAP.purchaseFailedEvent += (error) => Finish(PurchaseFailCallback, error);
    }

    void Finish(System.Action<string> callback, string value)
    {
        PurchaseSuccessCallback = null;
        PurchaseFailCallback = null;
        if (callback != null)
            callback(value);
    }
}
