/*
 * Keeps interstitial and rewarded ads behind an "ads removed" flag that is saved under the
 * "gw_ad_remove" key, where 1 means removed. Init reads that flag. Unless ads are removed, it
 * marks the manager initialised, starts the shared ad manager and requests ads three seconds
 * later. RequestAds and ShowInterstitial do nothing until Init has done this. RequestAds also
 * fetches a remote config; a positive show rate from it replaces the static InstCounter, which
 * otherwise stays at 2. ShowVideo treats removed ads as an immediate success.
 */
using com.norriria.gameworks;
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameAdManager : SingletonMono<GameAdManager>
{

    public GameAdManager() { }

    private bool isInit;
    /// <summary>
    /// Cached copy of the saved flag, refreshed by IsAdRemoved, Init and SetAdRemove.
    /// </summary>
    private bool isAdRemoved;

    public bool IsAdRemoved()
    {
        // Reads storage on every call instead of using the cached field, and any stored value
        // other than 1 counts as not removed.
        int val = XPlayerPrefs.GetInt("gw_ad_remove", 0);
        isAdRemoved = (val == 1);
        return isAdRemoved;
    }

    public void Init()
    {
        XPlayerPrefs.Init();
        int val = XPlayerPrefs.GetInt("gw_ad_remove", 0);
        isAdRemoved = (val == 1);
        // With ads removed, isInit stays false, so later RequestAds calls log an error and return.
        if (isAdRemoved)
        {
            return;
        }
        isInit = true;
        GameworksAdMgr.Instance.Init();
        // The ad request is delayed three seconds through a coroutine on this component.
        StartCoroutine(CallOnDelay(3f, () => RequestAds()));
    }

    private IEnumerator CallOnDelay(float t, Action callback)
    {
        yield return new WaitForSeconds(t);
        if (callback != null)
            callback();

    }

    public void SetAdRemove(bool removed)
    {
        // The flag is saved right away so the choice holds across restarts.
        XPlayerPrefs.SetInt("gw_ad_remove", removed ? 1 : 0);
        XPlayerPrefs.Save();
        isAdRemoved = removed;
    }
    public void RequestAds()
    {
        if (!isInit)
        {
            Debug.LogError("GameAdManager is not init, return");
            return;
        }
        if (isAdRemoved)
        {
            return;
        }
        FetchAdConfig();
        GameworksAdMgr.Instance.GetInstPlugin().RequestInterstitial();
        GameworksAdMgr.Instance.GetRewardPlugin().RequestReward();
    }

    public void ShowInterstitial()
    {
        if (!isInit)
        {
            Debug.Log("GameAdManager is not init, return");
            return;
        }
        if (isAdRemoved)
        {
            return;
        }
        Debug.Log("Show Interstitial ad");
        GameworksAdMgr.Instance.GetInstPlugin().ShowInterstitial(() =>
        {

        }, () =>
        {

        });
    }

    /// <param name="failAction">if not available, fail</param>
    public void ShowVideo(Action successAction, Action failAction)
    {

        // There is no isInit check here; with ads removed, the caller's reward is granted at once
        // through successAction.
        if (isAdRemoved)
        {
            Debug.Log("video ad is removed, pass");
            successAction();
            return;
        }


        Debug.Log("Show video ad");

        if (GameworksAdMgr.Instance.GetRewardPlugin().IsVideoAdAvaliable())
        {
            GameworksAdMgr.Instance.GetRewardPlugin().ShowRewardAd(successAction, failAction);
            return;
        }
        else
        {
            // When no rewarded ad is ready, an alert is shown and failAction runs, so callers must
            // handle both outcomes.
            GWCoreUtils.ShowAlertDialog("网络错误", "暂时无法显示广告，请稍后重试");
            failAction();
        }
    }

    public bool getRewardOK()
    {
        // Being offline counts as "not available" without asking the plugin.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return GameworksAdMgr.Instance.GetRewardPlugin().IsVideoAdAvaliable();
    }

    public static int InstCounter
    {
        get
        {
            return mDefaultInstCounter;
        }
    }
    /// <summary>
    /// Stays 2 until FetchAdConfig receives a positive value.
    /// </summary>
    private static int mDefaultInstCounter = 2;


    private void FetchAdConfig()
    {
        string channelID = GameworksTrackerMgr.Instance.GetChannelID();
        string bundleName = "com.pujiadev.evlera";

        WelletecAdAdc.FetchWelletecAdcInfo(bundleName, channelID,
        (info) =>
        {
            if (info != null)
            {
                int outVal = -1;
                // A non-numeric value makes TryParse leave 0, and rates of zero or less are
                // ignored: "5" sets the counter to 5, while "abc" or "0" keeps the previous value.
                Int32.TryParse(info.cfg_show_rate, out outVal);
                if (outVal > 0)
                {
                    Debug.LogWarningFormat("[FetchAdConfig] fetch adc info, inst count :{0}, bundleID:{1}, channelID:{2}", outVal, bundleName, channelID);
                    mDefaultInstCounter = outVal;
                }

            }
        },
        (string err) =>
        {
            Debug.LogErrorFormat("[FetchAdConfig] ERROR {0}", err);
        });
    }
}
