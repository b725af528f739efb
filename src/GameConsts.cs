/*
 * Builds store page links for the running platform from the bundle id and the App Store id, and
 * falls back to a publisher web page on every other platform, the desktop editor included.
 */
using UnityEngine;

public class GameConsts {
    public const string IOS_APPSTORE_APP_ID = "YOUR_APPSTORE_APP_ID";
    public const string BUNDLE_ID = "com.example.game";

    public static string GAME_INFO_URL {
        get {
            if (Application.platform == RuntimePlatform.Android) {
                return "market://details?id=" + BUNDLE_ID;
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                return string.Format("itms-apps://itunes.apple.com/app/id{0}", IOS_APPSTORE_APP_ID);
            }
            return "http://www.publisher.example/";
        }
    }

    /// <summary>
    /// Gives the same result as GAME_INFO_URL on Android, but on iPhone it opens the App Store
    /// review listing for the app id through https.
    /// </summary>
    public static string GAME_REVIEW_URL {
        get {
            if (Application.platform == RuntimePlatform.Android) {
                return "market://details?id=" + BUNDLE_ID;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                //itms-apps使うとSafariでAppstoreが開いてしまう。
                //https://developer.apple.com/library/content/qa/qa1633/_index.html
                return string.Format("https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id={0}&pageNumber=0&sortOrdering=2&mt=8", IOS_APPSTORE_APP_ID);
            }
            return "http://www.publisher.example/";
        }
    }
}
