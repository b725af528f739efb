/*
 * Serves banner, interstitial and rewarded video ads through Google Mobile Ads. Init checks the
 * ids read from the shared config and starts the SDK. RequestInterstitial and RequestReward load
 * ads, and the show methods only play an ad that is already loaded, failing at once otherwise.
 * Caller actions are stored in fields when a show starts and are run from the SDK event handlers
 * on close, after which a new ad is requested. Failed loads are retried on a 10 second coroutine
 * timer while a shared retry counter lasts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

namespace com.norriria.gameworks
{

	public class GameworksAdmobAd : GameworksAdTemplate
	{
		#region Admob
		private BannerView bannerView;
		private InterstitialAd interstitialAd;
		private RewardBasedVideoAd rewardBasedVideoAd;
		private AdRequest interstirialRequest;
		private AdRequest VideoRequest;
        /// <summary>
        /// Each slot flag starts true and CheckAllID can only turn it off. The request and show
        /// methods return early or fail while their flag is false.
        /// </summary>
        private bool bHasAppId = true;
        private bool bHasBannerId = true;
        private bool bHasInstId = true;
        private bool bHasVideoId = true;
        /// <summary>
        /// Each getter reads one key from the config through GameworksAdMgr.GetConfig, which loads
        /// the config on first use.
        /// </summary>
        public class AdmobConfig
		{
			public static string GetAppId()
			{
				return GameworksAdMgr.GetConfig().GetAdConfigureID("admob.appid");
			}

			public static string GetBannerId()
			{
				return GameworksAdMgr.GetConfig().GetAdConfigureID("admob.banner");
			}
			public static string GetInstId()
			{
				return GameworksAdMgr.GetConfig().GetAdConfigureID("admob.inst");
			}
			public static string GetVideoId()
			{
				return GameworksAdMgr.GetConfig().GetAdConfigureID("admob.video");
			}

		}

        /// <summary>
        /// The interstitial and video retry paths share this one counter. Each retry takes one
        /// after its wait, no new retry is scheduled at 0, and nothing refills it. For example,
        /// five retried interstitial failures leave no retry for a later video load failure.
        /// </summary>
        int inst_retry_times = 5;

        private bool mInitialized = false;
		#endregion

        /// <summary>
        /// Set by the interstitial Opened event and read in the Closed handler, so the completion
        /// action runs only for an ad that opened.
        /// </summary>
        private bool isInstOpened = false;
        private bool isVideoRewarded = false;

        private Action onVideoComplete;
		private Action onVideoFail;
		private Action onInstComplete;
		private Action onInstFail;

        void CheckAllID()
        {
            // An id counts as missing when it is null, empty or the string "0". Without an app id,
            // every slot is turned off as well.
            if (string.IsNullOrEmpty(AdmobConfig.GetAppId()) || AdmobConfig.GetAppId() == string.Empty || AdmobConfig.GetAppId()=="0")
            {
                bHasAppId = false;
                bHasBannerId = false;
                bHasInstId = false;
                bHasVideoId = false;
            }
            else
            {

                if (string.IsNullOrEmpty(AdmobConfig.GetBannerId()) || AdmobConfig.GetBannerId() == string.Empty || AdmobConfig.GetBannerId() == "0")  
                    bHasBannerId = false;
                
                   
                if (string.IsNullOrEmpty(AdmobConfig.GetInstId()) || AdmobConfig.GetInstId() == string.Empty || AdmobConfig.GetInstId() == "0")
                    bHasInstId = false;
                
                if (string.IsNullOrEmpty(AdmobConfig.GetVideoId()) || AdmobConfig.GetVideoId() == string.Empty || AdmobConfig.GetVideoId() == "0")
                    bHasVideoId = false;
            }
        }

 
		override public void Init()
		{
			base.Init();
            CheckAllID();

            // Without an app id the SDK is never started and mInitialized stays false, which also
            // makes ShowRewardAd fail at once.
            if (!bHasAppId)
            {
                return;
            }
			Debug.Log("GameworksAdmobAd::Init()");
			mInitialized = true;
			// Init only starts the SDK and loads no ad, so RequestInterstitial and RequestReward
			// must run before the matching show can succeed.
			MobileAds.Initialize (AdmobConfig.GetAppId());


        }

        #region 初始化
		override public void RequestBanner()
		{
            if (!bHasBannerId)
            {
                return;
            }
			// Builds a standard-size banner anchored at the bottom and hooks its events but does
			// not load it; ShowBanner does the loading.
			bannerView = new BannerView(AdmobConfig.GetBannerId(), AdSize.Banner, AdPosition.Bottom);
			bannerView.OnAdLoaded += HandleOnBannerAdLoaded;
			bannerView.OnAdFailedToLoad += HandleOnBannerAdFailedToLoad;
			bannerView.OnAdOpening += HandleOnBannerAdOpened;
		}

		override public void RequestInterstitial()
		{
            if (!bHasInstId)
            {
                return;
            }
            // A new InterstitialAd is built on each call, so its handlers go onto the fresh
            // object. The Closed handler and the retry destroy the old one before calling here.
            interstitialAd = new InterstitialAd(AdmobConfig.GetInstId());

			interstitialAd.OnAdLoaded += HandleOnInstAdLoaded;
			interstitialAd.OnAdFailedToLoad += HandleOnInstAdFailedToLoad;
			interstitialAd.OnAdOpening += HandleOnInstAdOpened;
			interstitialAd.OnAdClosed += HandleOnInstAdClosed;

            interstirialRequest = new AdRequest.Builder().Build();
			interstitialAd.LoadAd(interstirialRequest);

		}

		/// <summary>
		/// RewardBasedVideoAd is a shared singleton and the Closed handler calls this method again,
		/// so each handler is taken off before it is added, and it stays hooked once.
		/// </summary>
		override public void RequestReward()
		{
            if (!bHasVideoId)
            {
                return;
            }

            rewardBasedVideoAd = RewardBasedVideoAd.Instance;
			rewardBasedVideoAd.OnAdLoaded -= HandleRewardBasedVideoLoaded;
			rewardBasedVideoAd.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideoAd.OnAdClosed -= HandleRewardBasedVideoClosed;
			rewardBasedVideoAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
			rewardBasedVideoAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideoAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideoAd.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;

			AdRequest request = new AdRequest.Builder().Build();
			rewardBasedVideoAd.LoadAd (request, AdmobConfig.GetVideoId());
		}

		/// <summary>
		/// ビデオリワードが利用可能かどうかを返す
		/// </summary>
		/// <returns><c>true</c> if this instance is video ad avaliable; otherwise, <c>false</c>.</returns>
		override public bool IsVideoAdAvaliable()
		{
            if (!bHasVideoId)
            {
                return false;
            }
			if (rewardBasedVideoAd != null)
				return rewardBasedVideoAd.IsLoaded ();
			else
				return false;
		}

		/// <summary>
		/// ビデオリワード広告を表示
		/// </summary>
		override public void ShowRewardAd(Action successCallback, Action failCallback)
		{
			if (rewardBasedVideoAd == null || !mInitialized || !bHasVideoId) {
				failCallback ();
				return;
			}
			// Stored before Show so the Closed handler can choose between them once the user
			// closes the video.
			onVideoComplete = successCallback;
			onVideoFail = failCallback;

			if (rewardBasedVideoAd.IsLoaded ()) {
				rewardBasedVideoAd.Show ();
			} else {
				onVideoFail ();
			}
		}

		/// <summary>
		/// バナー表示
		/// </summary>
		override public void ShowBanner()
		{
            if (!bHasBannerId)
            {
                return;
            }
			// After HideBanner the view is null, so the next show builds a new one. Each call then
			// loads a fresh request into it.
			if (bannerView == null)
				RequestBanner ();

			AdRequest request = new AdRequest.Builder().Build();
			bannerView.LoadAd(request);

		}

		/// <summary>
		/// バナー非表示
		/// </summary>
		override public void HideBanner()
		{
            if (!bHasBannerId)
            {
                return;
            }
			if (bannerView != null)
				bannerView.Destroy ();
			
			bannerView = null;
		}

		/// <summary>
		/// 動画インタースティシャルを表示
		/// </summary>
		override public void ShowInterstitial(Action successCallback, Action failCallback)
		{
			isInstOpened = false;

			// The actions are stored before the checks, so the early failure paths run the same
			// onInstFail.
			onInstComplete = successCallback;
			onInstFail = failCallback;


			if (interstitialAd == null || !bHasInstId) {
				onInstFail ();
				return;
			}
			if (interstitialAd.IsLoaded ()) {
				interstitialAd.Show ();
			} else {
				onInstFail ();
			}
		}


		#region コールバック
		private void HandleOnBannerAdOpened (object sender, EventArgs e)
		{
			Debug.Log ("[Admob]HandleOnBannerAdOpened event received");
		}

		private void HandleOnBannerAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
		{
			Debug.Log ("[Admob]HandleOnBannerAdFailedToLoad event received");
		}

		private void HandleOnBannerAdLoaded (object sender, EventArgs e)
		{
			Debug.Log ("[Admob]HandleOnBannerAdLoaded event received");
		}
	

		private void HandleOnInstAdClosed (object sender, EventArgs e)
		{
			Debug.Log ("[Admob]HandleOnInstAdClosed event received");
			// The closed ad is destroyed and a replacement is requested at once, so a new ad is
			// loading for the next show.
			interstitialAd.Destroy ();
			RequestInterstitial ();

            // The actions run only if Opened fired for this show, and both are then cleared so a
            // later close cannot run them again.
            if (isInstOpened)
            {
                if (onInstComplete != null)
                {
                    onInstComplete();
                    onInstFail = null;
                    onInstComplete = null;
                }
                else
                {
                    onInstFail();
                    onInstFail = null;
                    onInstComplete = null;
                }
            }
			isInstOpened = false;
		}

		private void HandleOnInstAdOpened (object sender, EventArgs e)
		{
			Debug.Log ("[Admob]HandleOnInstAdOpened event received");
			isInstOpened = true;
		}

		private void HandleOnInstAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
		{
			Debug.Log ("[Admob]HandleOnInstAdFailedToLoad event received" + e.Message);

            // Once the shared counter is spent, a failed load stays failed until
            // RequestInterstitial runs again.
            if (inst_retry_times > 0)
            {
                StartCoroutine(reloadInstAd());
            }
		}

		private void HandleOnInstAdLoaded (object sender, EventArgs e)
		{
			Debug.Log ("[Admob]HandleOnInstAdLoaded event received");
		}


		private void HandleRewardBasedVideoFailedToLoad (object sender, AdFailedToLoadEventArgs e)
		{
			Debug.Log ("[Admob]HandleRewardBasedVideoFailedToLoad" + e.Message);

            if (inst_retry_times > 0)
            {
                StartCoroutine(reloadVideoAd());
            }

        }

		private void HandleRewardBasedVideoLoaded (object sender, EventArgs e)
		{
			Debug.Log ("[Admob]HandleRewardBasedVideoLoaded event received");

		}

		private void HandleRewardBasedVideoRewarded (object sender, EventArgs e)
		{
			Debug.Log ("[Admob]HandleRewardBasedVideoRewarded event received");
			isVideoRewarded = true;
		}

		/// <summary>
		/// A close counts as success only when the reward event came first; else onVideoFail runs.
		/// </summary>
		private void HandleRewardBasedVideoClosed (object sender, EventArgs e)
		{
			Debug.Log ("[Admob]HandleRewardBasedVideoClosed event received");
			if (isVideoRewarded && onVideoComplete != null)
				onVideoComplete ();
			else if (!isVideoRewarded && onVideoFail != null)
				onVideoFail ();

			isVideoRewarded = false;
			onVideoComplete = null;
			onVideoFail = null;

			// Queues the next video right after the close, so IsVideoAdAvaliable can return true
			// again once it loads.
			RequestReward ();
		}

        #endregion

        private System.Collections.IEnumerator reloadInstAd()
        {
            //10秒後にリトライ
            yield return new WaitForSeconds(10);
            inst_retry_times--;
            interstitialAd.Destroy();
            RequestInterstitial();
            yield return 0;
        }

        private System.Collections.IEnumerator reloadVideoAd()
        {
            //10秒後にリトライ
            yield return new WaitForSeconds(10);
            inst_retry_times--;
            // Nothing is destroyed here: the video object is the shared
            // RewardBasedVideoAd.Instance, and RequestReward rehooks its handlers without doubling
            // them.
            RequestReward();
            yield return 0;
        }


        #endregion

    }

}
