/*
 * Routes the ad slots to the GWADSDK Android bridge by forwarding the init, show and hide calls to
 * GWADSDK.Instance, which creates the bridge object on first use.
 */
using System;
using UnityEngine;

namespace com.norriria.gameworks
{
	[DisallowMultipleComponent]
	public class GameworksGWADSDKAndroid : GameworksAdTemplate
	{
		private bool m_bInitialized = false;

		override public void Init()
		{
			InitAndroid ();
			GWCoreUtils.SafeCheck("f68d c255 7142 04fc 0af5 ba6d 7fae 1f4f");
		}

		override public void RequestBanner()
		{
		}

		override public void RequestReward()
		{
		}

		override public void ShowBanner()
		{
			GWADSDK.Instance.ShowBannerAd();
		}

		override public void HideBanner()
		{
			GWADSDK.Instance.HideBannerAd();
		}

		override public void ShowInterstitial(Action successCallback, Action failCallback)
		{
			GWADSDK.Instance.ShowInterstitialAd(successCallback, failCallback);
		}
	

		/// <summary>
		/// The bridge runs the success action when it reports the ad closed, and the fail action
		/// when it reports a failed show.
		/// </summary>
		override public void ShowRewardAd(Action successCallback, Action failCallback)
		{
			GWADSDK.Instance.ShowVideoAd(successCallback, failCallback);
		}

		private void InitAndroid()
		{
			// The bridge's Initialize runs once per component, even when GameworksAdMgr calls Init
			// for both slots on this same component.
			if(m_bInitialized)
				return;

			m_bInitialized = true;

			GWADSDK.Instance.Initialize();
		}

		/// <summary>
		/// Returns true without asking the bridge whether an ad is ready.
		/// </summary>
		override public bool IsVideoAdAvaliable()
		{
			return true;
		}

        /// <summary>
        /// Sets the pause flag in GameworksSystem; SEND_GAME_LIVE clears it.
        /// </summary>
        public void SEND_GAME_PAUSE()
        {
            GameworksSystem.SetGamePauseActive(true);
        }

        public void SEND_GAME_LIVE()
        {
            GameworksSystem.SetGamePauseActive(false);
        }
	}

}
