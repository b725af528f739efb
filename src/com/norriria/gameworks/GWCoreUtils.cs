using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// Thin calls into the Android bridge, the same class GameworkPaymentAndroidMgr uses.
    /// </summary>
    public static class GWCoreUtils
    {
        private static AndroidJavaObject GetBridge()
        {
            var bridgeClass = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            return bridgeClass.CallStatic<AndroidJavaObject>("GetInstance");
        }

        public static void SocialShare(string title, string desc, string url, string imagePath)
        {
            GetBridge().Call("SocialShare", title, desc, url, imagePath);
        }

        public static void ShowAlertDialog(string title, string desc)
        {
            GetBridge().Call("ShowAlartDialog", title, desc);
        }

        public static string ReadTextFileFromAssets(string fileName)
        {
            return GetBridge().Call<string>("ReadTextFileFromAssets", fileName);
        }

        public static void SafeCheck(string key)
        {
            GetBridge().Call("SafeCheck", key);
        }

        public static string GetAppVersion()
        {
            return GetBridge().Call<string>("GetAppVersion");
        }

        public static string GetDeviceCRC()
        {
            return GetBridge().Call<string>("GetDeviceCRC");
        }
    }
}
