/*
 * Wraps the InMobi SDK behind the GameworksAdTemplate interface for banner, interstitial and
 * rewarded video ads. Init reads the IDs from GameworksAdMgr's config, turns off any format whose
 * ID is empty or "0", and creates one shared plugin. RequestInterstitial and RequestReward build
 * and load their ads, while RequestBanner only builds the banner and ShowBanner loads it. SDK
 * events arrive on the handler methods, which reload interstitial and video ads after dismissal
 * and retry failed loads through coroutines with limited counters. Rewarded video results reach
 * the caller only through the callbacks stored by ShowRewardAd, which fire on dismissal or on
 * display failure.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using InMobiAds.Api;

namespace com.norriria.gameworks
{
    public class GameworksInmobiAd : GameworksAdTemplate
    {
        /// <summary>
        /// Each getter reads one key from the shared config on every call. A missing key gives
        /// null, which CheckAllID treats the same as "0".
        /// </summary>
        public class InmobiConfig
        {
            //调试模式
            public const bool IsDebugModel = false;

            public static string GetAppId()
            {
                return GameworksAdMgr.GetConfig().GetAdConfigureID("inmobi.appid");
            }

            public static string GetBannerId()
            {
                return GameworksAdMgr.GetConfig().GetAdConfigureID("inmobi.banner");
            }

            public static string GetInstId()
            {
                return GameworksAdMgr.GetConfig().GetAdConfigureID("inmobi.inst");
            }

            public static string GetVideoId()
            {
                return GameworksAdMgr.GetConfig().GetAdConfigureID("inmobi.video");
            }
        }

        /// <summary>
        /// Each field holds the ad most recently built by its Request method, and the next request
        /// replaces it. HideBanner also sets bannerAd to null.
        /// </summary>
        BannerAd bannerAd;
        InterstitialAd interstitialAd;
        RewardedVideoAd rewardedVideoAd;

        /// <summary>
        /// Static, so every instance shares one plugin, created at most once with the first app ID
        /// found.
        /// </summary>
        static InMobiPlugin inmobiPlugin = null;

        /// <summary>
        /// The flags start true and CheckAllID only ever clears them, so once a format's ID is
        /// found missing, that format stays off for this instance.
        /// </summary>
        private bool bHasAppId = true;
        private bool bHasBannerId = true;
        private bool bHasInstId = true;
        private bool bHasVideoId = true;

        /// <summary>
        /// Set only after an app ID is found. While it is false, ShowInterstitial and ShowRewardAd
        /// call the failure callback at once.
        /// </summary>
        public bool Initialized = false;

        private Action onInstComplete;
        private Action onInstFail;

        /// <summary>
        /// ShowRewardAd sets both callbacks, HandleRewardActionCompleted raises isVideoRewarded in
        /// between, and HandleVideoAdDismissed reads and clears all three.
        /// </summary>
        private Action onVideoComplete;
        private Action onVideoFail;
        private bool isVideoRewarded = false;

        /// <summary>
        /// An empty or "0" value counts as missing. A missing app ID turns off all three formats
        /// without checking their own IDs; otherwise each format depends only on its own ID.
        /// Example: appid "123", banner "0", inst empty and video "9" leave only video enabled.
        /// </summary>
        private void CheckAllID()
        {
            if (string.IsNullOrEmpty(InmobiConfig.GetAppId()) || InmobiConfig.GetAppId() == "0"){
                bHasAppId = false;
                bHasBannerId = false;
                bHasInstId = false;
                bHasVideoId = false;
            }
            else{
                if (string.IsNullOrEmpty(InmobiConfig.GetBannerId()) || InmobiConfig.GetBannerId() == "0") {
                    bHasBannerId = false;
                }
                if (string.IsNullOrEmpty(InmobiConfig.GetInstId()) || InmobiConfig.GetInstId() == "0") {
                    bHasInstId = false;
                }
                if (string.IsNullOrEmpty(InmobiConfig.GetVideoId()) || InmobiConfig.GetVideoId() == "0") {
                    bHasVideoId = false;
                }
            }
        }

        /// <summary>
        /// base.Init runs first even when no app ID exists. Without an app ID the method returns
        /// before setting Initialized or creating the plugin.
        /// </summary>
        override public void Init()
        {
            base.Init();
            CheckAllID();
            if (!bHasAppId)
                return;
            Debug.Log("GameworksInmobiAd::Init()");
            Initialized = true;

            createInmobiPlugin();
        }

        /// <summary>
        /// Each Request method calls this, so an ad can be built even if Init never ran, because
        /// the flags default to true. The null check keeps the plugin to a single instance.
        /// </summary>
        private void createInmobiPlugin()
        {
            if (!bHasAppId)
            {
                return;
            }
            if (inmobiPlugin == null)
            {
                inmobiPlugin = new InMobiPlugin(InmobiConfig.GetAppId());
            }
        }

        override public void RequestBanner()
        {
            if (!bHasBannerId) {
                return;
            }
            createInmobiPlugin();
            Debug.Log("GameworksInmobiAd::RequestBanner()");
            string bannerId = InmobiConfig.GetBannerId();

            // This builds the 320 by 50 banner and wires its handlers but does not load it. LoadAd
            // runs from ShowBanner, or from reloadBannerAd when it finds an existing banner.
            bannerAd = new BannerAd(bannerId, 320, 50, 5);
            bannerAd.OnAdLoadSucceeded += HandleBannerOnAdLoadSucceeded;
            bannerAd.OnAdLoadSucceeded += SetBannerRefresh;
            bannerAd.OnAdLoadFailed += HandleBannerAdLoadFailed;
            bannerAd.OnAdDisplayed += HandleBannerAdDisplayed;
            bannerAd.OnAdDismissed += HandleBannerAdDismissed;
            bannerAd.OnAdInteraction += HandleBannerAdInteraction;
        }

        /// <summary>
        /// Attached to every banner load success, so auto refresh with an interval of 30 is set
        /// again after each load. SDK exceptions are logged rather than passed back into the event.
        /// </summary>
        private void SetBannerRefresh(object sender, EventArgs arg)
        {
            try
            {
                if (bannerAd != null)
                {
                    bannerAd.SetEnableAutoRefresh(true);
                    bannerAd.SetRefreshInterval(30);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>
        /// Builds a fresh interstitial on each call and starts loading it at once. ShowInterstitial
        /// checks readiness later.
        /// </summary>
        override public void RequestInterstitial()
        {
            if (!bHasInstId)
            {
                return;
            }
            createInmobiPlugin();
            string instId = InmobiConfig.GetInstId();
            interstitialAd = new InterstitialAd(instId);
            interstitialAd.OnAdLoadSucceeded += HandleOnAdLoadSucceeded;
            interstitialAd.OnAdLoadFailed += HandleAdLoadFailed;
            interstitialAd.OnAdDisplayed += HandleAdDisplayed;
            interstitialAd.OnAdDismissed += HandleAdDismissed;
            interstitialAd.OnAdInteraction += HandleAdInteraction;
            interstitialAd.OnUserLeftApplication += HandleUserLeftApplication;
            interstitialAd.OnAdReceived += HandleAdReceived;
            interstitialAd.OnAdDisplayFailed += HandleAdDisplayFailed;
            interstitialAd.OnAdWillDisplay += HandleAdWillDisplay;

            interstitialAd.LoadAd();

            Debug.Log("[Inmobi]Try load inst ad");
        }

        /// <summary>
        /// Follows the same pattern as RequestInterstitial for rewarded video. The reward event
        /// goes to HandleRewardActionCompleted, and HandleUserLeftApplication is shared with the
        /// interstitial.
        /// </summary>
        override public void RequestReward()
        {
            if (!bHasVideoId)
            {
                return;
            }
            createInmobiPlugin();
            string videoId = InmobiConfig.GetVideoId();
            rewardedVideoAd = new RewardedVideoAd(videoId);
            rewardedVideoAd.OnAdLoadSucceeded += HandleOnVideoAdLoadSucceeded;
            rewardedVideoAd.OnAdLoadFailed += HandleVideoAdLoadFailed;
            rewardedVideoAd.OnAdDisplayed += HandleVideoAdDisplayed;
            rewardedVideoAd.OnAdDismissed += HandleVideoAdDismissed;
            rewardedVideoAd.OnAdInteraction += HandleVideoAdInteraction;
            rewardedVideoAd.OnUserLeftApplication += HandleUserLeftApplication;
            rewardedVideoAd.OnAdReceived += HandleVideoAdReceived;
            rewardedVideoAd.OnAdDisplayFailed += HandleVideoAdDisplayFailed;
            rewardedVideoAd.OnAdWillDisplay += HandleVideoAdWillDisplay;
            rewardedVideoAd.OnAdRewardActionCompleted += HandleRewardActionCompleted;

            rewardedVideoAd.LoadAd();

            Debug.Log("[Inmobi]Try load reward ad");
        }

        /// <summary>
        /// base.ShowBanner runs even when the banner ID is missing. Past that check RequestBanner
        /// cannot return early, so bannerAd is always set before LoadAd in the else branch.
        /// </summary>
        override public void ShowBanner()
        {
            base.ShowBanner();
            if (!bHasBannerId)
            {
                return;
            }
            if (bannerAd != null)
            {
                bannerAd.LoadAd();
            }
            else
            {
                RequestBanner();
                bannerAd.LoadAd();
            }
        }

        /// <summary>
        /// Destroying the banner and setting it to null means the next ShowBanner builds a new one
        /// through RequestBanner.
        /// </summary>
        override public void HideBanner()
        {
            base.HideBanner();
            if (bannerAd != null)
            {
                bannerAd.DestroyAd();
                bannerAd = null;
            }
        }

        /// <summary>
        /// successCallback fires right after Show is called, not when the interstitial is
        /// dismissed.
        /// </summary>
        override public void ShowInterstitial(Action successCallback, Action failCallback)
        {
            if (Initialized == false || !bHasInstId)
            {
                failCallback();
                return;
            }
            
            if(interstitialAd.isReady()){
                interstitialAd.Show();
                successCallback();
            }
            else{
                Debug.Log("[Inmobi]Interstitial is not ready yet");
                failCallback();
            }
        }

        override public void ShowRewardAd(Action successCallback, Action failCallback)
        {
            if (Initialized == false || !bHasVideoId)
            {
                failCallback();
                return;
            }
            // The callbacks are stored before the readiness check. HandleVideoAdDismissed later
            // fires success after a reward or failure without one; HandleVideoAdDisplayFailed fails.
            onVideoComplete = successCallback;
            onVideoFail = failCallback;

            if(rewardedVideoAd.isReady()){
                rewardedVideoAd.Show();
            }
            else{
                // On this path the stored callbacks stay set until a later ShowRewardAd overwrites
                // them or a dismissal clears them.
                Debug.Log("[Inmobi]Rewarded video ad is not ready yet");
                failCallback();
            }
        }

        //---------------------------- 插屏广告回调 -----------------------
        public void HandleOnAdLoadSucceeded(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleOnAdLoadSucceded event received");
        }

        public void HandleAdLoadFailed(object sender, AdLoadFailedEventArgs args)
        {
            Debug.Log("[Inmobi]HandleAdLoadFailed event received with message: " + args.Error);

            // Retries stop once the counter is spent; failures within one wait may take it below zero.
            if (inst_retry_times <= 0)
                return;

            StartCoroutine(reloadAd());
        }


        public void HandleAdDisplayed(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleAdDisplayed event received");
        }

        /// <summary>
        /// The next interstitial starts loading right after dismissal, so one can be ready for the
        /// following ShowInterstitial.
        /// </summary>
        public void HandleAdDismissed(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleAdDismissed event received");
            if(interstitialAd != null){
                interstitialAd.LoadAd();
            }
        }

        public void HandleAdInteraction(object sender, AdInteractionEventArgs args)
        {
            Debug.Log("[Inmobi]HandleAdDismissed event received " + args.Message);
        }

        /// <summary>
        /// Registered on both the interstitial and the rewarded video, but it reloads only the
        /// interstitial, whichever ad raised the event.
        /// </summary>
        public void HandleUserLeftApplication(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleUserLeftApplication event received");
            if(interstitialAd != null){
                interstitialAd.LoadAd();
            }
        }

        public void HandleAdReceived(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleAdReceived event received");
        }

        public void HandleAdWillDisplay(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleAdWillDisplay event received with message: ");
        }

        public void HandleAdDisplayFailed(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleAdDisplayFailed event received");
        }

        /// <summary>
        /// Registered on the rewarded video. HandleVideoAdDismissed reads and clears the flag set
        /// here.
        /// </summary>
        public void HandleRewardActionCompleted(object sender, AdRewardActionCompletedEventArgs args)
        {
            Debug.Log("[Inmobi]HandleRewardActionCompleted event received for " + args.Rewards);
            isVideoRewarded = true;
        }

        //------------------------- 视频广告回调 ------------------------
        public void HandleOnVideoAdLoadSucceeded(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleOnAdLoadSucceded event received");
        }

        /// <summary>
        /// Uses inst_retry_times, the same counter as interstitial retries, so load failures of
        /// either kind draw on one shared budget.
        /// </summary>
        public void HandleVideoAdLoadFailed(object sender, AdLoadFailedEventArgs args)
        {
            Debug.Log("[Inmobi]HandleAdLoadFailed event received with message: " + args.Error);

            if (inst_retry_times <= 0)
                return;

            StartCoroutine(reloadVideoAd());
        }


        public void HandleVideoAdDisplayed(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleVideoAdDisplayed event received");
        }

        public void HandleVideoAdDismissed(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleVideoAdDismissed event received");
            // Success only when a reward event came before the dismissal, else failure; both are
            // cleared, so a later dismissal calls neither.
            if(isVideoRewarded && onVideoComplete != null){
                onVideoComplete();
            }
            else if(!isVideoRewarded && onVideoFail != null){
                onVideoFail();
            }
            isVideoRewarded = false;
            onVideoComplete = null;
            onVideoFail = null;
            if(rewardedVideoAd != null){
                rewardedVideoAd.LoadAd();
            }
        }

        public void HandleVideoAdInteraction(object sender, AdInteractionEventArgs args)
        {
            Debug.Log("[Inmobi]HandleVideoAdDismissed event received " + args.Message);
        }

        public void HandleVideoAdReceived(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleVideoAdReceived event received");
        }

        public void HandleVideoAdWillDisplay(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleVideoAdWillDisplay event received with message: ");
        }

        /// <summary>
        /// The callbacks are left set here; only HandleVideoAdDismissed or a new ShowRewardAd
        /// replaces them.
        /// </summary>
        public void HandleVideoAdDisplayFailed(object sender, EventArgs args)
        {
            Debug.Log("[Inmobi]HandleVideoAdDisplayFailed event received");
            if(onVideoFail != null){
                onVideoFail();
            }
        }

        private void HandleBannerAdInteraction(object sender, AdInteractionEventArgs e)
        {
            Debug.Log("[Inmobi]HandleBannerAdInteraction event received " + e.Message);
        }

        private void HandleBannerAdDismissed(object sender, EventArgs e)
        {
            Debug.Log("[Inmobi]HandleBannerAdDismissed event received ");
        }

        private void HandleBannerAdDisplayed(object sender, EventArgs e)
        {
            Debug.Log("[Inmobi]HandleBannerAdDisplayed event received ");
        }

        /// <summary>
        /// Banner retries have their own counter and a one-second wait, unlike the ten-second
        /// interstitial and video retries.
        /// </summary>
        private void HandleBannerAdLoadFailed(object sender, AdLoadFailedEventArgs e)
        {
            Debug.Log("[Inmobi]HandleBannerAdLoadFailed event received " + e.Error);

            if (retry_times <= 0)
                return;

            StartCoroutine(reloadBannerAd());
        }

        private void HandleBannerOnAdLoadSucceeded(object sender, EventArgs e)
        {
            Debug.Log("[Inmobi]HandleBannerOnAdLoadSucceeded event received ");
        }

        /// <summary>
        /// The counter drops after the wait, not before. If HideBanner set the banner to null in
        /// the meantime, RequestBanner rebuilds it without loading it, so retries stop until
        /// ShowBanner loads it.
        /// </summary>
        private IEnumerator reloadBannerAd()
        {
            yield return new WaitForSeconds(1f);
            retry_times--;
            if (bannerAd != null)
            {
                bannerAd.LoadAd();
            }
            else
            {
                RequestBanner();
            }
            yield return 0;
        }

        /// <summary>
        /// Neither counter is ever restored, so each budget lasts the object's whole life: 15
        /// banner retries about one second apart, and 15 retries shared by interstitial and video,
        /// each after ten seconds.
        /// </summary>
        int retry_times = 15;
        int inst_retry_times = 15;   //重试次数
        /// <summary>
        /// Example: with the counter at 1, a failure passes the check, then this waits ten seconds,
        /// drops the counter to 0 and reloads. A further failure then stops retrying.
        /// </summary>
        private IEnumerator reloadAd()
        {
            yield return new WaitForSeconds(10f);
            inst_retry_times--;
            if(interstitialAd != null){
                interstitialAd.LoadAd();
            }
            yield return 0;
        }

        /// <summary>
        /// Does the same as reloadAd for the rewarded video and decrements the same
        /// inst_retry_times counter.
        /// </summary>
        private IEnumerator reloadVideoAd()
        {
            yield return new WaitForSeconds(10f);
            inst_retry_times--;
            if(rewardedVideoAd != null){
                rewardedVideoAd.LoadAd();
            }
            yield return 0;
        }
    }
}
