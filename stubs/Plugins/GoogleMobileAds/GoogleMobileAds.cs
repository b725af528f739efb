// Stand-in for the Google Mobile Ads Unity plug-in (GoogleMobileAds.Api): banner, interstitial and
// rewarded video ads that load nothing by themselves. A load or show is only logged; the SDK's
// events come from the ad's events object ("AdMobBannerView", "AdMobInterstitialAd",
// "AdMobRewardBasedVideoAd"), e.g. `send AdMobInterstitialAd OnAdLoaded`.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public int Width { get; private set; }
        public int Height { get; private set; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public static class MobileAds
    {
        /// <summary>
        /// The real plug-in starts the Mobile Ads SDK here; this stub only logs the app ID.
        /// </summary>
        public static void Initialize(string appId)
        {
            Debug.Log("[AdMob] Initialize " + appId);
        }
    }

    /// <summary>Not part of the plug-in: the methods the player sends to raise an AdMob ad's events.</summary>
    public sealed class AdMobAdEvents : AdEventsObject
    {
        public void OnAdLoaded() { Raise("OnAdLoaded", null); }
        public void OnAdFailedToLoad(string message = "No fill") { Raise("OnAdFailedToLoad", message); }
        public void OnAdOpening() { Raise("OnAdOpening", null); }
        public void OnAdClosed() { Raise("OnAdClosed", null); }
        public void OnAdRewarded() { Raise("OnAdRewarded", null); }

        protected override string LoadEvent { get { return "OnAdLoaded"; } }

        protected override EventArgs Args(string eventName, string message)
        {
            return eventName == "OnAdFailedToLoad" ? new AdFailedToLoadEventArgs { Message = message } : EventArgs.Empty;
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdMobAdEvents events;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// The size and position are ignored because no banner is ever drawn, whereas the plug-in's
        /// BannerView lays out a banner of that size at that position.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            events = AdEventsObject.Create<AdMobAdEvents>("AdMobBannerView", this);
        }

        public void LoadAd(AdRequest request) { Debug.Log("[AdMob] load banner " + adUnitId); }

        public void Destroy() { UnityEngine.Object.Destroy(events.gameObject); }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        readonly AdMobAdEvents events;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
            events = AdEventsObject.Create<AdMobAdEvents>("AdMobInterstitialAd", this);
        }

        public void LoadAd(AdRequest request) { Debug.Log("[AdMob] load interstitial " + adUnitId); }

        public bool IsLoaded() { return events.loaded; }

        public void Show() { events.Show(adUnitId); }

        public void Destroy() { UnityEngine.Object.Destroy(events.gameObject); }
    }

    /// <summary>One shared instance, as in the SDK (a new one once its events object is gone).</summary>
    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;

        readonly AdMobAdEvents events;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdRewarded;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null || !instance.events)
                    instance = new RewardBasedVideoAd();
                return instance;
            }
        }

        RewardBasedVideoAd()
        {
            events = AdEventsObject.Create<AdMobAdEvents>("AdMobRewardBasedVideoAd", this);
        }

        public void LoadAd(AdRequest request, string adUnitId) { Debug.Log("[AdMob] load rewarded video " + adUnitId); }

        public bool IsLoaded() { return events.loaded; }

        public void Show() { events.Show("rewarded video"); }
    }
}
