/*
 * Starts the app's shared systems from one persistent scene object. Awake keeps only the instance
 * that Instance resolves and destroys any other copy. It then initialises the subsystems, player
 * prefs, app rating, focus events, ads and payments, in that order, so prefs are ready before
 * GameAdManager.Init reads the ad flag. A coroutine counts launches in the saved prefs, shows a
 * recommendation web view and offers the rating prompt on launches five to seven.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using com.norriria.gameworks;
using com.norriria.gameworks.webview;

public class WelletecRec  : MonoBehaviour {
    private static WelletecRec _rec = null;

    //表示app启动次数
    private static int app_start_times = 0;

    //谷歌，苹果5星评论相关变量
    private bool isShownAd;
    private int count;

    public WelletecRec() { }
	
	public static WelletecRec Instance
	{
		get
		{
			// Returns null after logging if no WelletecRec exists in the scene.
			if (_rec == null)
			{
				_rec = (WelletecRec)FindObjectOfType(typeof(WelletecRec));  
				
				if (_rec == null)
				{
					Debug.LogError(typeof(WelletecRec) + "is nothing");   
				}
			}
			
			return _rec;
		}   
	}  

    void Awake()
    {
        // A second copy, for example one in a reloaded scene, is destroyed before it initialises
        // anything.
        if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
		
		//初始化所有模块
		GameworksSystem.InitAllSystem();

        //初始化player prefs，此方法刚开始启动时就触发
        XPlayerPrefs.Init();
        //初始化评分信息
        GameworksAppRate.Init();

        StartCoroutine(TryRateStars());

        //广告初始化
        GWAppState.Instance.Initialize();
        GWAppState.Instance.BindEvent_OnGameIsFocused(new UnityEngine.Events.UnityAction(OnGameRefocused), "WelletecRec->OnGameRefocused");

        GameAdManager.Instance.Init();




        GameworkPaymentMgr.Instance.Init(() =>
        {

        });

        GameworkPaymentMgr.Instance.SetEnvironment();
    }

    IEnumerator TryRateStars()
    {
        // Launches while offline are not counted and show neither the web view nor the rating
        // prompt.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            yield return new WaitForSeconds(2.0f);
            //自动弹出游戏评分界面相关信息
            app_start_times = XPlayerPrefs.GetInt("APPSTART_TIMES", 0);
            app_start_times++;

            //推荐界面
            ShowWelletecAd();

            //评分界面（第5至第7次启动时弹出）
            if (app_start_times > 4 && app_start_times < 8)
            {
                GameworksAppRate.ShowRateApp();
            }
            // The cap keeps the stored count bounded; since only values 5 to 7 trigger anything,
            // capping at 100 changes no behaviour.
            if (app_start_times > 100)
            {
                app_start_times = 100;
            }
            XPlayerPrefs.SetInt("APPSTART_TIMES", app_start_times);
            XPlayerPrefs.Save();
            Debug.Log("app start times" + app_start_times);
        }
        else
        {
            yield break;
        }
    }

    //参考文档【界面弹出功能使用】和【测试服务器环境说明】
    public static void ShowWelletecAd()
    {
        string recBundleID = "com.pujiadev.evlera";
        SimpleWebview.ShowWebviewInformation(recBundleID, Application.platform, () =>
        {
        });
    }
    //this callback is added to refocused function
    private void OnGameRefocused()
    {
        count++;
        // Requires two refocus events outside the editor, and the flag makes the log fire only
        // once for this object.
        if (!isShownAd && count >= 2 && !Application.isEditor)
        {
            Debug.Log("OnGameRefocused");
            isShownAd = true;
        }
    }
}
