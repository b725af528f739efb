/*
 * Shows a panel of recommended-game images listed in a JSON response and then closes itself after
 * a countdown. The static ShowWebviewInformation reads a config flag from the assets, creates a
 * root object that survives scene loads, instantiates the portrait or landscape panel prefab and
 * calls ShowWebview. ShowWebview fetches and parses the list and starts one image download per
 * item. On success it animates the panel in and runs a coroutine that allows clicks after half a
 * second, then closes after three seconds. Having no network, a failed fetch, a parse error or an
 * empty list closes the panel at once. Closing runs onClose once and destroys the whole root
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norriria.gameworks.webview
{
    public class SimpleWebview : MonoBehaviour
    {
        [Header("WebViewUrl")]
        public string Url;


        [Header("UI Items")]
        public Text TitleText;
        public Button CloseButton;
        public Text CloseButtonText;
        public Text ContentText;

        public Transform WebViewPanel;
        public Canvas WebviewCanvas;
        public Camera WebviewCamera;

        public Transform LoadingIndicator;

        public GViewButton ItemSample;

        public Transform ItemContents;

        public Text CountDownText;

        /// <summary>
        /// Holds the buttons made for images that have loaded, so the coroutine can make them
        /// clickable together.
        /// </summary>
        List<GViewButton> viewButtons = new List<GViewButton>();

        /// <summary>
        /// 靜態變數 isPanelShowing 代表目前是否有顯示該 Panel
        /// </summary>
        private static bool isPanelShowing = false;

        /// <summary>
        /// 代表目前是否允許關閉這個 Panel
        /// </summary>
        private bool isClickable = false;

        /// <summary>
        /// 當解除 Panel 顯示後，執行下列委派動作
        /// </summary>
        private Action onCloseEvent;


        private void Awake()
        {
            CloseButton.onClick.AddListener(OnCloseButton_Clicked);
            CanvasGroup cg = WebviewCanvas.GetComponent<CanvasGroup>();
            // The canvas starts fully transparent, so nothing flashes on screen when loading fails
            // and the panel closes at once.
            cg.alpha = 0f;
            OnLocalize();
        }

        /// <summary>
        /// 設定解除 Panel 顯示後，執行下列委派動作
        /// </summary>
        /// <param name="closeEvent">要執行的動作</param>
        public void SetOnCloseListener(Action closeEvent)
        {
            this.onCloseEvent = closeEvent;
        }

        /// <summary>
        /// Closing can be triggered by the close button, by the countdown or by a failure path.
        /// This flag makes sure only the first of them runs onClose and the destroy.
        /// </summary>
        private bool isClicked = false;
        private void OnCloseButton_Clicked()
        {

            // Failure paths set isClickable to true just before calling this so they pass the
            // guard. During the half-second wait it stays false, so the close button is ignored
            // then.
            if (isClickable && !isClicked)
            {
                isClicked = true;
                if (onCloseEvent != null)
                {
                    onCloseEvent();
                }
                isClickable = false;
                if (transform != null)
                {
                    // Destroys the root of the hierarchy, which is the GWWebviewInformation holder
                    // when the panel was created through ShowWebviewInformation.
                    DestroyImmediate(this.transform.root.gameObject);
                }
            }

        }

        /// <summary>
        /// 顯示網站 Panel
        /// </summary>
        /// <param name="packageName">遊戲的套件名稱</param>
        /// <param name="platform">執行平台</param>
        /// <param name="onClose">解除 Panel 顯示後，要執行的委派動作</param>
        /// 
        public static void ShowWebviewInformation(string packageName, RuntimePlatform platform, Action onClose)
        {
            // Any platform other than iPhone maps to "android" here, while GetRuntimePlatform maps
            // it to "ios".
            string _platform = "android";

            if (platform == RuntimePlatform.Android)
            {

                _platform = "android";
            }
            else if (platform == RuntimePlatform.IPhonePlayer)
            {
                _platform = "ios";
            }
            string url = string.Format("https://ads.example/ads/?p={0}&b={1}&f=json", _platform, packageName);
            ShowWebviewInformation(url, onClose);
        }

        public static void ShowWebviewInformation(string url, Action onClose)
        {
            bool showable = true;
            // If reading or deserializing the config throws, or the result is null, the default
            // IsShowable value of true applies. The panel is therefore skipped only when the file
            // explicitly disables it.
            string file = GWCoreUtils.ReadTextFileFromAssets("welletec_game_ad.json");
            WelletecGameAdConf newCfg = new WelletecGameAdConf();
            try
            {
                WelletecGameAdConf cfg = FrameworkUtils.JsonDeserialize<WelletecGameAdConf>(file);
                if (cfg != null)
                {
                    newCfg = cfg;
                }
            }
            catch (Exception e)
            {

            }
            showable = newCfg.IsShowable;
            if (!showable)
            {
                // When the panel is disabled, onClose runs synchronously and no objects are
                // created.
                onClose();
                return;
            }
            bool isLandScape = IsLandscape();
            
            GameObject wvHandlerObj = new GameObject("GWWebviewInformation");
            // The holder and the panel under it survive scene loads until OnCloseButton_Clicked
            // destroys the root.
            DontDestroyOnLoad(wvHandlerObj);
            wvHandlerObj.transform.position = Vector3.zero;

            string panelPath = "GWWebview/WebviewPanel";
            // A square screen is not landscape by IsLandscape, so it loads
            // "GWWebview/WebviewPanel_portrait".
            if (isLandScape)
            {
                panelPath += "_landscape";
            }
            else
            {
                panelPath += "_portrait";
            }
            GameObject panelObj = GameObject.Instantiate(Resources.Load(panelPath) as GameObject, wvHandlerObj.transform, false);
            // Instantiate has already run the prefab's Awake if the prefab is active, so the
            // listener and localized text are ready before the URL is shown.
            panelObj.GetComponent<SimpleWebview>().SetOnCloseListener(onClose);
            panelObj.GetComponent<SimpleWebview>().ShowWebview(url, isLandScape);
        }
        public static void TestWebviewInformation()
        {
            ShowWebviewInformation("https://ads.example/ads/?p=ios&b=com.android.test&f=json", () =>
            {

            });
        }

        public void TryReachUrl(string url, Action onSuccess, Action onFail)
        {
            WelletecAdAdc.HTTPReqJson(url, (string msg) =>
            {
                tryParseData(msg, onSuccess, onFail);
            }, (string s)=>
            {
                onFail();
            });
        }

        private void tryParseData(string msg, Action onSuccess, Action onFail)
        {
            try
            {
                WebAdInfo welletecJson = WelletecAdMsgParser.ParseJson(msg);
                // An empty Items list skips the loop and falls through to onFail, the same as a
                // parse failure.
                if (welletecJson.Items.Count > 0)
                {
                    for (int i = 0; i < welletecJson.Items.Count; i++)
                    {
                        WebAdInfo.AdItem item = welletecJson.Items[i];
                        // Each image loads independently, and its button is added when that image
                        // arrives, clickable as the panel is then. onSuccess below runs before any
                        // image has loaded, and an image that fails, or comes after the panel has
                        // closed, leaves its item out.
                        WelletecAdAdc.HTTPFetchTexture(item.Image, (Texture2D p) =>
                        {
                            // This relies on Unity's overloaded equality, which reports a
                            // destroyed component as null.
                            if (this == null)
                            {
                                return;
                            }
                            GViewButton button = GameObject.Instantiate(ItemSample, ItemContents, false);
                            button.gameObject.SetActive(true);
                            button.SetWebData(p, item.Link);
                            button.IsClickable = isClickable;
                            viewButtons.Add(button);
                        }, (string err) =>
                        {

                        });
                    }
                    onSuccess();
                    return;
                }
            }
            catch (Exception e)
            {
                // Exceptions from parsing, and from onSuccess itself, are logged here and then
                // lead to onFail.
                UnityEngine.Debug.LogError(e.Message);
            }
            onFail();
        }

        /// <summary>
        /// 顯示指定的網址
        /// </summary>
        /// <param name="pUrl">指定的網址</param>
        public void ShowWebview(string pUrl, bool isLandScape)
        {
            // Removes the buttons from any earlier load before new ones are added.
            RemoveChildren();
            // With no network the request is skipped. isClickable is set so the close guard lets
            // the panel close.
            if(UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
            {

                UnityEngine.Debug.LogError("Application NetworkReachability.NotReachable " + pUrl + " skip loading");
                isClickable = true;
                OnCloseButton_Clicked();
                return;
            }
            this.TryReachUrl(pUrl, () => {

                // Clicks stay blocked until coroShowWebview enables them half a second later.
                isClickable = false;
                Url = pUrl;
                this.WebviewCanvas.GetComponent<CanvasGroup>().alpha = 0f;
                // The Animator parameter createDialog drives the panel's entrance animation.
                this.WebviewCanvas.GetComponent<Animator>().SetBool("createDialog", true);
                StartCoroutine(coroShowWebview(Url, isLandScape));
                ContentText.text = string.Empty;
                
            }, () =>
            {
                UnityEngine.Debug.LogError("Url is not reachable " + pUrl + " skip loading");
                isClickable = true;
                OnCloseButton_Clicked();
            });
        }

        /// <summary>
        /// 稍候後允許點擊，並開始倒數自動關閉
        /// </summary>
        /// <param name="url">指定的網址</param>
        /// <returns></returns>
        private IEnumerator coroShowWebview(string url, bool isLandscape)
        {
            RectTransform rect = this.WebViewPanel.GetComponent<RectTransform>();
            yield return new WaitForSeconds(0.5f);

            isClickable = true;

            foreach(GViewButton btn in viewButtons)
            {
                btn.IsClickable = isClickable;
            }
            // Yielding an IEnumerator in a Unity coroutine runs selfClose to completion as a
            // nested coroutine.
            yield return selfClose();
        }

        IEnumerator selfClose()
        {
            // The text counts 3, 2, 1, 0 one second apart, so the panel closes about 3.5 seconds
            // after a successful load.
            CountDownText.text = "3";
            yield return new WaitForSeconds(1.0f);
            CountDownText.text = "2";
            yield return new WaitForSeconds(1.0f);
            CountDownText.text = "1";
            yield return new WaitForSeconds(1.0f);
            CountDownText.text = "0";
            // If the panel was already closed by the button, OnCloseButton_Clicked has set
            // isClickable to false, so it is not closed a second time.
            if (isClickable)
            {
                OnCloseButton_Clicked();
            }
        }

        /// <summary>
        /// Simplified and generic Chinese share the same strings, Traditional Chinese and Japanese
        /// get their own, and every other language falls back to English.
        /// </summary>
        private void OnLocalize()
        {
            if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                TitleText.text = "游戏推荐";
                CloseButtonText.text = "关闭";
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                TitleText.text = "遊戲推荐";
                CloseButtonText.text = "關閉";
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese)
            {
                TitleText.text = "游戏推荐";
                CloseButtonText.text = "关闭";
            }
            else if(Application.systemLanguage == SystemLanguage.Japanese)
            {
                TitleText.text = "おすすめ人気ゲーム";
                CloseButtonText.text = "閉じる";
            }
            else
            {
                TitleText.text = "Recommended\nGames";
                CloseButtonText.text = "Close";
            }
        }
        /// <summary>
        /// Every platform except Android reports "ios".
        /// </summary>
        public static string GetRuntimePlatform()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return "android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "ios";
            }
            return "ios";
        }

        private void RemoveChildren()
        {
            viewButtons.Clear();
            for (int i = 0; i < ItemContents.childCount; i++)
            {
                // Destroy is deferred to the end of the frame, so childCount stays the same while
                // this loop walks the children by index.
                Destroy(ItemContents.GetChild(i).gameObject);
            }
        }

        public class WelletecGameAdConf
        {
            public bool IsShowable = true;
        }

        [System.Serializable]
        public class WebAdInfo
        {
            public List<AdItem> Items = new List<AdItem>();
            /// <summary>
            /// These defaults apply to fields that the JSON leaves out.
            /// </summary>
            public string Layout = "null";
            public string cfg_show_rate = "0";
            [System.Serializable]
            public class AdItem
            {
                public string Link;
                public string Image;
            }
        }
        public static bool IsLandscape()
        {
            // The screen counts as landscape only when its width is strictly greater than its
            // height.
            return Screen.height < Screen.width;
        }

    }
}
