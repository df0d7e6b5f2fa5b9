// Stand-in for a store's purchase flow, shared by the GoogleIAB and AmazonIAP stand-ins: the
// answer comes a frame later, and it is unpaid (a failed purchase) unless a test has set paid.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class Store
{
    HashSet<string> products = new HashSet<string>();
    internal bool paid;

    internal void Offer(string[] skus) => products.UnionWith(skus);

    internal void Purchase(string sku, Action<string> succeeded, Action<string> failed)
    {
        Host.NextFrame(() =>
        {
            if (!products.Contains(sku))
                failed("unknown product " + sku);
            else if (paid)
                succeeded(sku);
            else
                failed("not paid: " + sku);
        });
    }
}
