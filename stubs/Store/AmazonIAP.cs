// Stand-in for the Amazon in-app purchasing plugin (Amazon.InAppPurchasing): purchases of the
// requested items, answered through its events, unpaid unless a test says otherwise.
using System;

namespace Amazon.InAppPurchasing
{
    public static class AmazonIAP
    {
        static Store store = new Store();

        /// <summary>Only a test sets this: the store then answers paid.</summary>
        public static bool answersPaid { get => store.paid; set => store.paid = value; }

        public static event Action<string> purchaseSuccessfulEvent;
        public static event Action<string> purchaseFailedEvent;

        public static void initiateItemDataRequest(string[] skus) => store.Offer(skus);

        public static void initiatePurchaseRequest(string sku) =>
            store.Purchase(sku, s => purchaseSuccessfulEvent?.Invoke(s), e => purchaseFailedEvent?.Invoke(e));
    }
}
