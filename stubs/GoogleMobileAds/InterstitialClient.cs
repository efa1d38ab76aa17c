// Stand-in for the mobile-ads SDK's client factory and its interstitial ad service: no ad network
// is reached. LoadAd makes an ad ready at once; showing it writes one line naming the ad unit.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds
{
    public static class GoogleMobileAdsClientFactory
    {
        public static IInterstitialClient BuildInterstitialClient() => new InterstitialClient();
    }

    public class InterstitialClient : IInterstitialClient
    {
        string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void CreateInterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void ShowInterstitial()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("Interstitial ad shown: " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void DestroyInterstitial() { loaded = false; }
    }
}
