// Stand-in for the InMobi Unity plug-in (InMobiAds.Api): the plug-in object and banner, interstitial
// and rewarded video ads that load nothing by themselves. A load or show is only logged; the SDK's
// events come from the ad's events object ("InMobiBannerAd", "InMobiInterstitialAd",
// "InMobiRewardedVideoAd"), e.g. `send InMobiRewardedVideoAd OnAdDismissed`.
using System;
using InMobiAds.Platforms.Android;
using UnityEngine;

namespace InMobiAds.Api
{
    public class AdLoadFailedEventArgs : EventArgs
    {
        public string Error { get; set; }
    }

    public class AdInteractionEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdRewardActionCompletedEventArgs : EventArgs
    {
        public string Rewards { get; set; }
    }

    public class InMobiPlugin
    {
        /// <summary>
        /// The account ID is only logged; no SDK is initialized here.
        /// </summary>
        public InMobiPlugin(string accountId)
        {
            Debug.Log("[InMobi] " + Utils.InMobiPluginClassName + " init " + accountId);
        }
    }

    /// <summary>Not part of the plug-in: the methods the player sends to raise an InMobi ad's events.</summary>
    public sealed class InMobiAdEvents : AdEventsObject
    {
        public void OnAdLoadSucceeded() { Raise("OnAdLoadSucceeded", null); }
        public void OnAdLoadFailed(string error = "No fill") { Raise("OnAdLoadFailed", error); }
        public void OnAdReceived() { Raise("OnAdReceived", null); }
        public void OnAdWillDisplay() { Raise("OnAdWillDisplay", null); }
        public void OnAdDisplayed() { Raise("OnAdDisplayed", null); }
        public void OnAdDisplayFailed() { Raise("OnAdDisplayFailed", null); }
        public void OnAdInteraction(string message = "") { Raise("OnAdInteraction", message); }
        public void OnUserLeftApplication() { Raise("OnUserLeftApplication", null); }
        public void OnAdRewardActionCompleted(string rewards = "") { Raise("OnAdRewardActionCompleted", rewards); }
        public void OnAdDismissed() { Raise("OnAdDismissed", null); }

        protected override string LoadEvent { get { return "OnAdLoadSucceeded"; } }

        protected override EventArgs Args(string eventName, string arg)
        {
            switch (eventName)
            {
                case "OnAdLoadFailed": return new AdLoadFailedEventArgs { Error = arg };
                case "OnAdInteraction": return new AdInteractionEventArgs { Message = arg };
                case "OnAdRewardActionCompleted": return new AdRewardActionCompletedEventArgs { Rewards = arg };
                default: return EventArgs.Empty;
            }
        }
    }

    public class BannerAd
    {
        readonly string placementId;
        readonly InMobiAdEvents events;

        public event EventHandler<EventArgs> OnAdLoadSucceeded;
        public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
        public event EventHandler<EventArgs> OnAdDisplayed;
        public event EventHandler<EventArgs> OnAdDismissed;
        public event EventHandler<AdInteractionEventArgs> OnAdInteraction;

        /// <summary>
        /// The width, height and position are ignored here, since nothing is drawn on screen.
        /// </summary>
        public BannerAd(string placementId, int width, int height, int position)
        {
            this.placementId = placementId;
            events = AdEventsObject.Create<InMobiAdEvents>("InMobiBannerAd", this);
        }

        public void LoadAd() { Debug.Log("[InMobi] load banner " + placementId); }
        /// <summary>
        /// Auto refresh and the refresh interval are only logged, so the banner never reloads by
        /// itself in this stub.
        /// </summary>
        public void SetEnableAutoRefresh(bool enable) { Debug.Log("[InMobi] banner auto refresh " + enable); }
        public void SetRefreshInterval(int seconds) { Debug.Log("[InMobi] banner refresh interval " + seconds); }
        public void DestroyAd() { UnityEngine.Object.Destroy(events.gameObject); }
    }

    public class InterstitialAd
    {
        readonly string placementId;
        readonly InMobiAdEvents events;

        public event EventHandler<EventArgs> OnAdLoadSucceeded;
        public event EventHandler<AdLoadFailedEventArgs> OnAdLoadFailed;
        public event EventHandler<EventArgs> OnAdReceived;
        public event EventHandler<EventArgs> OnAdWillDisplay;
        public event EventHandler<EventArgs> OnAdDisplayed;
        public event EventHandler<EventArgs> OnAdDisplayFailed;
        public event EventHandler<AdInteractionEventArgs> OnAdInteraction;
        public event EventHandler<EventArgs> OnUserLeftApplication;
        public event EventHandler<EventArgs> OnAdDismissed;

        public InterstitialAd(string placementId) : this(placementId, "InMobiInterstitialAd") { }

        protected InterstitialAd(string placementId, string eventsName)
        {
            this.placementId = placementId;
            events = AdEventsObject.Create<InMobiAdEvents>(eventsName, this);
        }

        public void LoadAd() { Debug.Log("[InMobi] load " + GetType().Name + " " + placementId); }
        public bool isReady() { return events.loaded; }

        public void Show() { events.Show(placementId); }
    }

    /// <summary>In the stand-in a rewarded video is an interstitial with one more event.</summary>
    public class RewardedVideoAd : InterstitialAd
    {
        public event EventHandler<AdRewardActionCompletedEventArgs> OnAdRewardActionCompleted;

        public RewardedVideoAd(string placementId) : base(placementId, "InMobiRewardedVideoAd") { }
    }
}
