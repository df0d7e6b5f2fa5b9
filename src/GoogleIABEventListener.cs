/// <summary>
/// Hands the outcome of the Google Play purchase in progress to the callbacks that AdSDKHelper set,
/// and clears both, so that the next purchase can start.
/// </summary>
public class GoogleIABEventListener
{
    public System.Action<string> PurchaseSuccessCallback;
    public System.Action<string> PurchaseFailCallback;

    public GoogleIABEventListener()
    {
        GoogleIAB.purchaseSucceededEvent += (sku) => Finish(PurchaseSuccessCallback, sku);
        GoogleIAB.purchaseFailedEvent += (error) => Finish(PurchaseFailCallback, error);
    }

    void Finish(System.Action<string> callback, string value)
    {
        PurchaseSuccessCallback = null;
        PurchaseFailCallback = null;
        if (callback != null)
            callback(value);
    }
}
