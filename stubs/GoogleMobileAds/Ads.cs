// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): a banner view that is on screen
// once loaded or shown, until hidden.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public int width, height;

        public static AdSize Banner = new AdSize { width = 320, height = 50 };
    }

    public class AdRequest
    {
        public List<string> testDevices;

        public class Builder
        {
            List<string> devices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                devices.Add(deviceId);
                return this;
            }

            public AdRequest Build() => new AdRequest { testDevices = new List<string>(devices) };
        }
    }

    public class BannerView
    {
        static HashSet<BannerView> onScreen = new HashSet<BannerView>();
        string adUnitId;
        AdPosition position;

        /// <summary>Whether a banner is on screen.</summary>
        public static bool Showing => onScreen.Count > 0;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        /// <summary>A loaded banner shows itself.</summary>
        public void LoadAd(AdRequest request)
        {
            Debug.Log("Admob banner " + adUnitId + " loaded at " + position);
            Show();
        }

        public void Show() => onScreen.Add(this);

        public void Hide() => onScreen.Remove(this);
    }
}
