// Stand-in for the Google Mobile Ads plug-in: ads load when asked (offline they fail to) and play to the end at once on Show.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        bool loaded;
        string adUnitId;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = Application.internetReachability != NetworkReachability.NotReachable;
            // Loading here finishes and raises its event during the call itself. The real SDK
            // loads asynchronously.
            if (!loaded && OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
            if (loaded && OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ad shown: rewarded video " + adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            // Every shown video raises all four events at once and always rewards. The real SDK
            // rewards only a video watched to its end and closes when the user does.
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward ());
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = Application.internetReachability != NetworkReachability.NotReachable; }

        public bool IsLoaded() { return loaded; }

        public void Destroy() { loaded = false; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ad shown: interstitial " + adUnitId);
        }
    }
}
