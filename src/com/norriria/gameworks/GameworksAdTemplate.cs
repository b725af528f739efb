/*
 * Defines what GameworksAdMgr holds for each ad slot: virtual request and show methods with empty
 * defaults, so a back end overrides only what it supports, plus two availability flags.
 */
using System;
using UnityEngine;

namespace com.norriria.gameworks
{

	public abstract class GameworksAdTemplate : MonoBehaviour
	{
		/// <summary>
		/// Both flags start true and change only through SetBannerAvaliable and
		/// SetInterstitialAvaliable; nothing in this class reads them.
		/// </summary>
		private bool couldShowBanner = true;
		private bool couldShowInterstitial = true;

		public bool CouldShowBanner{get{return this.couldShowBanner;}}
		public bool CouldShowInterstitial{get{return this.couldShowInterstitial;}}

		virtual public void Init(){}
		virtual public void RequestBanner(){}
		virtual public void RequestInterstitial(){}	
		virtual public void RequestReward(){}
		virtual public bool IsVideoAdAvaliable(){return true;}
		virtual public void ShowRewardAd(Action successCallback, Action failCallback){}
		virtual public void ShowBanner(){}
		virtual public void HideBanner(){}
		virtual public void ShowInterstitial(Action successCallback, Action failCallback){}
		public void SetBannerAvaliable(bool couldShow){this.couldShowBanner = couldShow;}
		public void SetInterstitialAvaliable(bool couldShow){this.couldShowInterstitial = couldShow;}

	}
}
