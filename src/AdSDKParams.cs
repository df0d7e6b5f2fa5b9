/*
 * Holds the SDK keys and AdMob unit ID read by the ad code, and the SKU list passed to initIAP for
 * store inventory queries.
 */
using UnityEngine;

public class AdSDKParams
{
    public static readonly string AppLovinKey = "YOUR_APPLOVIN_SDK_KEY";
    public static readonly string AdmobUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";
    public static readonly string GooglePlayPublicKey =
        "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    public static readonly string[] SKUs =
    {"diamond10", "diamond60", "diamond100", "removead" };
}
