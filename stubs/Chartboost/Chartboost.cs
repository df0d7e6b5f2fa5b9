// Stand-in for the Chartboost SDK (ChartboostSDK): interstitials and rewarded videos that are
// cached, there until shown, and a rewarded video that completes as soon as it is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        string name;

        public static CBLocation Default = new CBLocation("Default");

        CBLocation(string name) => this.name = name;

        public override string ToString() => name;
    }

    public static class Chartboost
    {
        static HashSet<string> interstitials = new HashSet<string>();
        static HashSet<string> videos = new HashSet<string>();

        /// <summary>Raised with the location and the reward when a rewarded video has been watched.</summary>
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void cacheInterstitial(CBLocation location) => interstitials.Add(location.ToString());

        public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location.ToString());

        public static void showInterstitial(CBLocation location)
        {
            if (interstitials.Remove(location.ToString()))
                Debug.Log("Chartboost interstitial shown at " + location);
        }

        public static void cacheRewardedVideo(CBLocation location) => videos.Add(location.ToString());

        public static bool hasRewardedVideo(CBLocation location) => videos.Contains(location.ToString());

        public static void showRewardedVideo(CBLocation location)
        {
            if (!videos.Remove(location.ToString()))
                return;
            Debug.Log("Chartboost rewarded video watched at " + location);
            didCompleteRewardedVideo?.Invoke(location, 1);
        }
    }
}
