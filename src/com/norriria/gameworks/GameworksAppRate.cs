using UnityEngine;
using UnityEngine.Events;

namespace com.norriria.gameworks
{
    public class GameworksAppRate : SingletonMono<GameworksAppRate>
    {
        //args
        public const string APPID = "YOUR_APP_STORE_ID";
        public const int DaysUntilPrompt = 0;
        public const int UsesUntilPrompt = 4;
        public const int SignificantEventsUntilPrompt = 1;
        public const int TimeBeforeReminding = 1;
        public const bool DebugMode = false;   //开启调试

        public static bool isPCEditor = false;

        public static void Init()
        {
            Debug.Log(SingletonMono<GameworksAppRate>.Instance.gameObject.name);
            if (!Application.isEditor && Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Internal_InitiOS(APPID, DaysUntilPrompt, UsesUntilPrompt, SignificantEventsUntilPrompt, TimeBeforeReminding, DebugMode);
            }
            else if (!Application.isEditor && Application.platform == RuntimePlatform.Android)
            {
                Internal_InitAndroid();
            }
            else
            {
                isPCEditor = true;
            }
        }

        bool isPause;
        bool isFocus;
        void OnApplicationPause(bool state)
        {

            isPause = state;
            Debug.LogWarning("OnApplicationPause  " + isPause + "  " + isFocus);
			#if UNITY_EDITOR
			#else
            if (isPause)
            {
                AppGoesToBackground(true);
            }
            else
            {
                isFocus = true;
            }
			#endif

           
        }

        void OnApplicationFocus(bool state)
        {

            isFocus = state;
            Debug.LogWarning("OnApplicationFocus  " + isPause + "  " + isFocus);

			#if UNITY_EDITOR
			#else
            if (isFocus)
            {
                AppGoesToBackground(false);
                isPause = false;
                isFocus = false;
            }

            if (isPause)
            {
                isFocus = true;
            }
			#endif


        }

        /// <summary>
        /// appGoesToBackGround  console model disable promt showing during backgroud state  true App is Background,false App is Foregound
        /// </summary>
        /// <param name="isInBackground"></param>
        public static void AppGoesToBackground(bool isInBackground)
        {
            if (isPCEditor)
            {
                Debug.Log("AppGoesToBackground");
                return;
            }
            Internal_AppGoesToBackground(isInBackground);
        }

        /// <summary>
        /// forcePromptRateApp 
        /// 
        /// On iOS 10.3 later， ReqeutReview  It's not guaranteed that it will be showing， it will be  decided by OS internal state
        /// 
        /// Not recommemded for use
        /// 
        /// </summary>
        public static void ShowRateApp()
        {
            if (isPCEditor)
            {
                Debug.Log("AppGoesToBackground");
                return;
            }
            Internal_ShowRateApp();
        }

        private static void Internal_InitiOS(string appId, int daysUntilPrompt, int usesUntilPrompt, int significantEventsUntilPrompt, int timeBeforeReminding, bool debug)
        {
        }

        private static void Internal_InitAndroid()
        {

        }

        private static void Internal_AppGoesToBackground(bool isInBackground)
        {
		if(!Application.isEditor && Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("AppGoesToBackground");
		}
        }

        private static void Internal_ShowRateApp()
        {
		if(!Application.isEditor && Application.platform == RuntimePlatform.Android)
		{
			Debug.LogWarning("Show RateApp");
		}
        }
    }
}
