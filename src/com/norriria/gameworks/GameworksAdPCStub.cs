/*
 * Stands in for a real ad back end. It shows nothing and reports each interstitial and rewarded
 * request as a success at once, so game flow that waits on those callbacks continues.
 */
using System;
using UnityEngine;

namespace com.norriria.gameworks
{
	[DisallowMultipleComponent]
	public class GameworksAdPCStub : GameworksAdTemplate {
	

		override public void Init()
		{
			Debug.LogWarning ("[GameworksAdPCStub::Init] Init GameworksAdPCStub");
		}

		override public void RequestBanner()
		{
		}

		override public void RequestInterstitial()
		{	
		}


		override public void RequestReward()
		{
		}


		/// <summary>
		/// The fail callback is never called, and a null success callback is skipped.
		/// </summary>
		override public void ShowRewardAd(Action successCallback, Action failCallback)
		{
			if (successCallback != null)
				successCallback ();
		}
			

		override public void ShowBanner()
		{
		}

		override public void HideBanner()
		{
		}
			

		override public void ShowInterstitial(Action successCallback, Action failCallback)
		{
			if (successCallback != null)
				successCallback();
		}

	}

}
