/*
 * Chooses and starts the ad back ends for interstitial and rewarded ads. A ScriptableGWADConfig
 * asset is loaded from Resources and parsed once. Init then asks GetInstPlugin and GetRewardPlugin
 * for a GameworksAdTemplate component on this GameObject, picked from the config's Android
 * settings, and calls Init on each. The editor, a missing config and any unlisted choice all fall
 * back to GameworksAdPCStub.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.norriria.gameworks
{
	#region GameworksAdMgr
	public class GameworksAdMgr : SingletonMono<GameworksAdMgr>
	{
		/// <summary>
		/// Static cache: once the asset is found it is parsed a single time and shared. While it is
		/// missing, the field stays null and each GetConfig call searches Resources again.
		/// </summary>
		private static ScriptableGWADConfig mScriptableGWADConfig=null;
		private GameworksAdTemplate instAdTemplate = null;
		private GameworksAdTemplate rewardAdTemplate = null;
		private bool isInit = false;

		public static ScriptableGWADConfig GetConfig()
		{
			if(mScriptableGWADConfig==null)
			{
				// Returns null when no asset of this name is in a Resources folder.
				mScriptableGWADConfig = Resources.Load<ScriptableGWADConfig> ("GWAdConfigData");

				if (mScriptableGWADConfig != null)
					mScriptableGWADConfig.LoadConfigureJson();
			}

			return mScriptableGWADConfig;
		}

		public void Init()
		{
			// Repeated Init calls return here, so they neither rename the object nor rerun the
			// templates' Init.
			if (isInit == true)
				return;

			isInit = true;

			this.gameObject.name = "GameworksAdMgr";

            if (instAdTemplate == null)
            {
                instAdTemplate = GetInstPlugin();
                instAdTemplate.Init();
            }
            else {
                instAdTemplate.Init();
            }

			// If AndroidVideoPlatform names the same type as the interstitial setting, this is the
			// same component as instAdTemplate, and its Init runs a second time.
			if(rewardAdTemplate==null)
            {
                rewardAdTemplate = GetRewardPlugin();
                rewardAdTemplate.Init();
            }
            else {
                rewardAdTemplate.Init();
            }

		}

		/// <summary>
		/// Reuses an existing component of type T, so asking for the same back end from both slots,
		/// or asking again, never adds a second one.
		/// </summary>
		private static T GetAdComponent<T>(GameObject go) where T : Component
		{
			var component = go.GetComponent<T>();
			if(component == null)
			{
				component = go.AddComponent<T>();
			}
			return component;
		}
		public GameworksAdTemplate GetInstPlugin()
		{
			// Editor runs always get the stub, whatever the config says.
			if(Application.isEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
			{
				instAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
				return instAdTemplate;
			}
			else
			{
				
				mScriptableGWADConfig = GetConfig();
				if(mScriptableGWADConfig!=null)
				{
                        // Outside the editor only the Android setting is read, whatever the
                        // runtime platform.
                        if (mScriptableGWADConfig.AndroidInstPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                        {
                            instAdTemplate = GetAdComponent<GameworksGWADSDKAndroid>(this.gameObject);
                        }
                        else if (mScriptableGWADConfig.AndroidInstPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.INMOBI)
                        {
                            instAdTemplate = GetAdComponent<GameworksInmobiAd>(this.gameObject);
                        }
                        else if (mScriptableGWADConfig.AndroidInstPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GOOGLE_ADMOB)
                        {
                            instAdTemplate = GetAdComponent<GameworksAdmobAd>(this.gameObject);
                        }
                        else {
                            instAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
                        }
				}
				else 
				{
					Debug.LogWarning("Ad config ScriptableGWADConfig not found");
					instAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
				}
				return instAdTemplate;
			}

		}

		public GameworksAdTemplate GetRewardPlugin()
		{
			if(Application.isEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
			{
				rewardAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
				return rewardAdTemplate;
			}
			else
			{

				mScriptableGWADConfig = GetConfig();
				if(mScriptableGWADConfig!=null)
				{
                        // Same selection as GetInstPlugin but driven by AndroidVideoPlatform, so
                        // interstitial and rewarded ads can use different back ends.
                        if (mScriptableGWADConfig.AndroidVideoPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                        {
                            rewardAdTemplate = GetAdComponent<GameworksGWADSDKAndroid>(this.gameObject);
                        }
                        else if (mScriptableGWADConfig.AndroidVideoPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.INMOBI)
                        {
                            rewardAdTemplate = GetAdComponent<GameworksInmobiAd>(this.gameObject);
                        }
                        else if (mScriptableGWADConfig.AndroidVideoPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GOOGLE_ADMOB)
                        {
                            rewardAdTemplate = GetAdComponent<GameworksAdmobAd>(this.gameObject);
                        }
                        else {
                            rewardAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
                        }
				}
				else 
				{
					Debug.LogWarning("Ad config ScriptableGWADConfig not found");
					rewardAdTemplate = GetAdComponent<GameworksAdPCStub>(this.gameObject);
				}

				return rewardAdTemplate;
			}
		}

        static bool IsModernModels()
        {
            bool isPhone = false;
        

            return isPhone;
        }
    }
	#endregion


}
