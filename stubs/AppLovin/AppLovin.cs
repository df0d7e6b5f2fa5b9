// Stand-in for the AppLovin SDK: an interstitial preloaded once the SDK is initialised, there
// until shown.
using UnityEngine;

public static class AppLovin
{
    static string sdkKey;
    static bool initialized, preloaded;

    public static void SetSdkKey(string key) => sdkKey = key;

    public static void InitializeSdk() => initialized = sdkKey != null;

    public static void PreloadInterstitial() => preloaded = preloaded || initialized;

    public static bool HasPreloadedInterstitial() => preloaded;

    public static void ShowInterstitial()
    {
        if (!preloaded)
            return;
        preloaded = false;
        Debug.Log("AppLovin interstitial shown");
    }
}
