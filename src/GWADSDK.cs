/*
 * Bridges Unity code to a Java ad manager on Android through AndroidJavaObject, and takes that
 * side's results back through the IGWADSDKCallback methods. One component, created on first use
 * and kept across scene loads, is reached through Instance. Each request method gets the Java
 * singleton from its static GetInstance and calls one named method on it. ShowInterstitialAd and
 * ShowVideoAd store a success and a fail Action, which the later close and show-failed callbacks
 * run, while banner events go to an optional listener.
 */
#define PLATFORM_ANDROID
using UnityEngine;
using System;

[DisallowMultipleComponent]
public class GWADSDK : MonoBehaviour, IGWADSDKCallback
{
	public enum GWADBannerGravity
	{
		TOP = 48,
		/// <summary>
		/// Each value is passed to the Java side as a plain int by SetBannerLayoutGravity; 80 | 7
		/// evaluates to 87, so BOTTOM is sent as 87 and TOP as 48.
		/// </summary>
		BOTTOM = 80 | 7,
	}
	private static GWADSDK s_instance;
	private bool m_bInitialized = false;
	/// <summary>
	/// Interstitial and video shows share these two actions, so a second show call replaces the
	/// first call's actions before its callbacks arrive. They are not cleared after running and
	/// stay set until the next show.
	/// </summary>
	private Action successAction;
	private Action failAction;
	private IGWADSDKBannerCallback bannerListener;

	public const string MGR_CLASS_NAME = "com.norriria.gameworks_adsdk.gwadsdkunitybridge.UnityBridge";

	public static GWADSDK Instance
	{
		get
		{
			// AddComponent runs Awake at once, which stores the new component in s_instance, so
			// later reads return it instead of creating another object.
			if (s_instance == null)
			{
				//If no singleton instance exists on start up, create one
				return (new GameObject("GWADUnityMgr")).AddComponent<GWADSDK>();
			}
			return s_instance;
		}
	}

	public static bool Initialized
	{
		get
		{
			// Reading this creates the singleton if none exists, and Awake sets the flag, so it
			// reads true once that first creation has run.
			return Instance.m_bInitialized;
		}
	}
		
	void Awake()
	{
		//If GWADSDK already exists and another GWADSDK component is created, destroy it to enforce the singleton pattern
		if (s_instance != null)
		{
			Destroy(gameObject);
			return;
		}
		s_instance = this;

		DontDestroyOnLoad(gameObject);

		m_bInitialized = true;
	}

	void OnEnable()
	{
		//If OnEnable happens before Awake, set instance here.
		if (s_instance == null)
		{
			s_instance = this;
		}
		if (!m_bInitialized)
			return;
	}

	void OnDestroy()
	{
		//If this instance is being destroyed but it is not this GWADSDK, it is a duplicate so leave here.
		if (s_instance != this)
		{
			return;
		}

		s_instance = null;
		if (!m_bInitialized)
			return;
	}

	public void Initialize()
	{
		// Each bridge call builds a new AndroidJavaObject of MGR_CLASS_NAME only to reach the Java
		// static GetInstance, then invokes the named method on the returned object. The same three
		// steps repeat in every request method below.
		AndroidJavaObject instanceAndroidJavaObject = new AndroidJavaObject(MGR_CLASS_NAME);

		AndroidJavaObject rdAndroidJavaObject = instanceAndroidJavaObject.CallStatic<AndroidJavaObject>("GetInstance");

		rdAndroidJavaObject.Call(
			"initialize"
		);
	}

	public void EnableDebugOutput()
	{
		AndroidJavaObject instanceAndroidJavaObject = new AndroidJavaObject(MGR_CLASS_NAME);

		AndroidJavaObject rdAndroidJavaObject = instanceAndroidJavaObject.CallStatic<AndroidJavaObject>("GetInstance");

		rdAndroidJavaObject.Call(
			"enableDebugOutput"
		);
	}

	//Show interstital ad
	public void ShowInterstitialAd(Action successCallback, Action failCallback)
	{
		successAction = successCallback;
		failAction = failCallback;

		AndroidJavaObject instanceAndroidJavaObject = new AndroidJavaObject(MGR_CLASS_NAME);

		AndroidJavaObject rdAndroidJavaObject = instanceAndroidJavaObject.CallStatic<AndroidJavaObject>("GetInstance");

		rdAndroidJavaObject.Call(
			"showInterstitialAd"
		);
	}

	//Show video ad
	public void ShowVideoAd(Action successCallback, Action failCallback)
	{
		successAction = successCallback;
		failAction = failCallback;
		
		AndroidJavaObject instanceAndroidJavaObject = new AndroidJavaObject(MGR_CLASS_NAME);

		AndroidJavaObject rdAndroidJavaObject = instanceAndroidJavaObject.CallStatic<AndroidJavaObject>("GetInstance");

		rdAndroidJavaObject.Call(
			"showVideoAd"
		);
	}

	public void ShowTestPanel()
	{
		AndroidJavaObject instanceAndroidJavaObject = new AndroidJavaObject(MGR_CLASS_NAME);

		AndroidJavaObject rdAndroidJavaObject = instanceAndroidJavaObject.CallStatic<AndroidJavaObject>("GetInstance");

		rdAndroidJavaObject.Call(
			"showTestPanel"
		);
	}

	public void  SetBannerListener(IGWADSDKBannerCallback listener)
	{
		this.bannerListener = listener;
	}

	public void SetBannerLayoutGravity(GWADBannerGravity gravity)
	{
		AndroidJavaObject instanceAndroidJavaObject = new AndroidJavaObject(MGR_CLASS_NAME);

		AndroidJavaObject rdAndroidJavaObject = instanceAndroidJavaObject.CallStatic<AndroidJavaObject>("GetInstance");

		rdAndroidJavaObject.Call(
			"setBannerLayoutGravity",
			(int)gravity
		);
	}

	public void ShowBannerAd()
	{
		AndroidJavaObject instanceAndroidJavaObject = new AndroidJavaObject(MGR_CLASS_NAME);

		AndroidJavaObject rdAndroidJavaObject = instanceAndroidJavaObject.CallStatic<AndroidJavaObject>("GetInstance");

		rdAndroidJavaObject.Call(
			"showBannerAd"
		);
	}

	public void HideBannerAd()
	{
		AndroidJavaObject instanceAndroidJavaObject = new AndroidJavaObject(MGR_CLASS_NAME);

		AndroidJavaObject rdAndroidJavaObject = instanceAndroidJavaObject.CallStatic<AndroidJavaObject>("GetInstance");

		rdAndroidJavaObject.Call(
			"hideBannerAd"
		);
	}

	/// <summary>
	/// Does nothing: success for interstitial and video is reported on close, through
	/// onADCloseCallback.
	/// </summary>
	public void onShowSuccessCallback (string pStr)
	{

	}

	public void onShowFailedCallback (string pStr)
	{
		Debug.Log ("onShowFailedCallback");
		if (failAction != null)
		{
			failAction();
		}
		else
		{
			Debug.Log ("onShowFailedCallback - failAction is null");
		}
	}

	public void onADCompleteCallback (string pStr)
	{
		Debug.Log ("onADCompleteCallback");
	}

	public void onADClickCallback (string pStr)
	{
		Debug.Log ("onADClickCallback");
	}

	/// <summary>
	/// A shown ad counts as success when it is closed, not when it completes or is clicked.
	/// </summary>
	public void onADCloseCallback (string pStr)
	{
		Debug.Log ("onADCloseCallback");
		if (successAction != null)
			successAction ();
		else
			Debug.Log ("onADCloseCallback - failAction is null");
	}

	public void onBannerShowCallback (string pStr)
	{
		// Banner events that arrive with no listener set are dropped.
		if( bannerListener != null )
		{
			bannerListener.onBannerShow (pStr);
		}
	}
	public void onBannerCloseCallback (string pStr)
	{
		if( bannerListener != null )
		{
			bannerListener.onBannerClose (pStr);
		}
	}
	public void onBannerErrorCallback (string pStr)
	{
		if( bannerListener != null )
		{
			bannerListener.onBannerError (pStr);
		}
	}
}
