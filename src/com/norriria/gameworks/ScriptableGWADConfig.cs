/*
 * Holds ad settings as a ScriptableObject: serialized choices of ad platform per format for
 * Android and iOS, and a map of ad IDs loaded from a JSON text asset. The map starts empty, so
 * GetAdConfigureID returns nothing until LoadConfigureJson has run. Lookups ignore key case.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.norriria.gameworks
{
    public class ScriptableGWADConfig : ScriptableObject
    {
        [Serializable]
        public class GameADIDItem
        {
            public string Key;
            public string Value;
        }

        /// <summary>
        /// A tag below joined with one of these suffixes gives a config key. For example, "inmobi"
        /// plus ".banner" is the key GameworksInmobiAd reads for its banner ID.
        /// </summary>
        public const string BANNER_SUFFIX = ".banner"; //横幅广告
        public const string APPID_SUFFIX = ".appid"; //应用ID
        public const string INST_SUFFIX = ".inst"; //插屏广告
        public const string VIDEO_SUFFIX = ".video"; //视频广告
        public const string VERSION_SUFFIX = ".version"; //游戏版本号
        public const string CHANNEL_SUFFIX = ".channel"; //渠道

        public const string TAG_MOBGI = "mobgi";
        public const string TAG_INMOBI = "inmobi";
        public const string TAG_ADMOB = "admob";
        public const string TAG_TAPDB = "tapdb";
        public const string TAG_GWAD = "gwad";

        /// <summary>
        /// Starts empty, and a successful LoadConfigureJson replaces it whole, so lookups made
        /// before that return null.
        /// </summary>
        private Dictionary<string, string> AdConfigureIDs = new Dictionary<string, string>();

        /// <summary>
        /// The two enums give the same platforms different numbers (INMOBI is 2 here and 1 for
        /// iOS), so a value must not be cast from one enum to the other.
        /// </summary>
        public enum E_AndroidAdPlatform
        {
            NONE = 0,   //无配置
            GWADSDK = 1,    //游悟广告
            INMOBI = 2,     //Inmobi
            GOOGLE_ADMOB = 3,   //ADMOB
        }
        public enum E_IOSAdPlatform
        {
            NONE = 0,   //无配置
            INMOBI = 1,     //Inmobi
            MOBGI = 2,      //Mobgi
            GOOGLE_ADMOB = 3,   //ADMOB            
        }
        [Header("Banner广告Android")]
        [SerializeField]
        public E_AndroidAdPlatform AndroidBannerPlatform = E_AndroidAdPlatform.GWADSDK;

        [Header("Banner广告iOS")]
        [SerializeField]
        public E_IOSAdPlatform IOSBannerPlatform = E_IOSAdPlatform.GOOGLE_ADMOB;

        [Header("插屏广告Android")]
        [SerializeField]
        public E_AndroidAdPlatform AndroidInstPlatform = E_AndroidAdPlatform.GWADSDK;

        [Header("插屏广告iOS")]
        [SerializeField]
        public E_IOSAdPlatform IOSInstPlatform = E_IOSAdPlatform.GOOGLE_ADMOB;

        [Header("视频广告Android")]
        [SerializeField]
        public E_AndroidAdPlatform AndroidVideoPlatform = E_AndroidAdPlatform.GWADSDK;

        [Header("视频广告iOS")]
        [SerializeField]
        public E_IOSAdPlatform IOSVideoAdPlatform = E_IOSAdPlatform.MOBGI;

        //读取广告ID配置
        public void LoadConfigureJson()
        {
            // If the asset is absent or deserializing throws, the error is logged and the previous
            // map is kept.
            TextAsset json = Resources.Load<TextAsset>("AndroidConfig/GWADLocalData");
            if (json != null)
            {
                try
                {
                    AdConfigureIDs = FrameworkUtils.JsonDeserialize<Dictionary<string, string>>(json.text);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
        }

        /// <summary>
        /// 根据key 获取值 
        /// </summary>
        /// <param name="key"> key 不区分大小写</param>
        /// <returns></returns>
        public string GetAdConfigureID(string key)
        {
            // Keys are matched ignoring case, using two linear scans. If the JSON has keys that
            // differ only in case, Find returns the first one in the dictionary's enumeration
            // order. A missing key returns null, not an exception.
            bool isIn = AdConfigureIDs.Keys.Contains(key, StringComparer.OrdinalIgnoreCase);
            if (isIn)
            {
                string oldKey = AdConfigureIDs.Keys.ToList().Find(tItem => string.Equals(tItem, key, StringComparison.OrdinalIgnoreCase));
                if (oldKey != null)
                {
                    return AdConfigureIDs[oldKey];
                }
            }
            return null;
        }
    }
}
