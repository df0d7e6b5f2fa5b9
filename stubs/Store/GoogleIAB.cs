// Stand-in for the Google Play in-app billing plugin (GoogleIAB): purchases of the queried
// products, answered through its events, unpaid unless a test says otherwise.
using System;

public static class GoogleIAB
{
    static Store store = new Store();

    /// <summary>Only a test sets this: the store then answers paid.</summary>
    public static bool answersPaid { get => store.paid; set => store.paid = value; }

    public static event Action<string> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;

    public static void init(string publicKey)
    {
    }

    public static void queryInventory(string[] skus) => store.Offer(skus);

    public static void purchaseProduct(string sku) =>
        store.Purchase(sku, s => purchaseSucceededEvent?.Invoke(s), e => purchaseFailedEvent?.Invoke(e));
}
