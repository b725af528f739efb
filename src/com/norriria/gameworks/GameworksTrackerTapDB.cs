/*
 * Reports users, the server and purchases to TapDB. On Android players, InitAndroid runs once,
 * from Start or from the manager's Init. It reads TapdbConf.json, starts the TapDB session, and
 * records the user and the channel as the server. OnDestroy stops the session. The purchase
 * callbacks report only while charge recording is enabled and only on Android or iOS players. They
 * send amounts as whole hundredths of the price.
 */
using UnityEngine;
 

namespace com.norriria.gameworks
{  
	public class GameworksTrackerTapDB : GameworksTrackerTemplate
	{
		private bool m_bInitialized;
		private bool enableChargeRecord = true;
		QTapdbConfig mConfig;
		public GameworksTrackerTapDB()
		{ 
		}

		void Start()
		{
			Init();
		}

		public override string GetChannelID()
		{
			if (mConfig != null)
			{
				// This can be null when the config file was read but held no JSON, because
				// QTapdbConfig.Load then returns an empty config.
				return mConfig.Config.TapDB_Tracker_ChannelID;
			}
			else {
				// Used as a fallback while mConfig is unset, which is always the case in the
				// editor and on platforms other than Android.
				return "welletec8";
			}
		}

		void OnDestroy()
		{
			if (Application.isEditor || Application.platform != RuntimePlatform.Android) { return; }
			TapDB.onStop();
		}

		public override void Init()
		{ 
			InitAndroid();
		}

		public override void SetChargeRecordEnabled(bool value)
		{
			this.enableChargeRecord = value;
		}

		public override void RecordUser()
		{
			// This has no platform check of its own; InitAndroid calls it only after it has
			// confirmed an Android player.
			RecordUser_Android();
			return;
		}

		public override void RecordServer(string subChannelID)
		{
			RecordServer_Android(subChannelID);
			return;
		}

		private void InitAndroid()
		{
			// Both Start and GameworksTrackerMgr.Init can reach this method; the flag makes the
			// second call return at once.
			if (m_bInitialized)
				return;

			if (Application.isEditor || Application.platform != RuntimePlatform.Android) { return; }

			// The flag is set only after the platform check, so a run in the editor never marks
			// the tracker as initialized.
			m_bInitialized = true;

			mConfig = new QTapdbConfig();
			string str = GWCoreUtils.ReadTextFileFromAssets("TapdbConf.json");
			mConfig.ReadConfig(str);

			TapDB.onStart(mConfig.Config.TapDB_Tracker_AppID, mConfig.Config.TapDB_Tracker_ChannelID, GWCoreUtils.GetAppVersion(), true);
			RecordUser();
			// The channel ID is also used as the server name.
			RecordServer(mConfig.Config.TapDB_Tracker_ChannelID);
		}



		private void RecordUser_Android()
		{
			string uuid = "android" + GWCoreUtils.GetDeviceCRC();

			TapDB.setUser(uuid, TGTUserType.TGTTypeRegistered, TGTUserSex.TGTSexMale, 0, uuid);

		}

		private void RecordServer_Android(string subChannelID)
		{
			TapDB.setServer(subChannelID);
		}



		//充值记录
		public override void OnRecordPurchaseRequest(string orderId, string productId, float price, string currencyType, string paymentMethod)
		{ 
			if (!enableChargeRecord) { return; }
			
			if (Application.isEditor || (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)) { return; }

			Debug.LogWarning("Tapdb::OnRecordPurchaseRequest()");  

			// Price is sent in hundredths, rounded, since 6.99f*100 is slightly below 699.
			TapDB.onChargeRequest(orderId, productId, (int)System.Math.Round(price * 100), currencyType, 1, paymentMethod);
		}

		//充值成功
		public override void OnRecordPurchaseSuccess(string orderId, string productId)
		{ 
			if (!enableChargeRecord) { return; }
			
			if (Application.isEditor || (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)) { return; }

			Debug.LogWarning("Tapdb::OnRecordPurchaseSuccsee()"); 

			TapDB.onChargeSuccess(orderId);
		}

		//充值失败
		public override void OnRecordPurchaseFail(string orderId, string productId)
		{ 
			if (!enableChargeRecord) { return; }
			
			if (Application.isEditor || (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)) { return; }

			Debug.LogWarning("Tapdb::OnRecordPurchaseFail()");

            TapDB.onChargeFail(orderId, "Fail");
		}

		//从未成功发起过充值请求，只有成功回调
		public override void OnRecordPurchaseSuccessOnly(string orderId, string productId, float price, string currencyType, string paymentMethod) 
		{ 
			if (!enableChargeRecord) { return; }
			
			if (Application.isEditor || (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)) { return; }

            Debug.LogWarning("Tapdb::OnRecordPurchaseSuccessOnly()");

            // Casting to int keeps only whole hundredths; for example, a price of 12.5f becomes
            // 1250.
            TapDB.onChargeOnlySuccess(orderId, productId, (int)(price * 100), currencyType, 1, paymentMethod);
		}
	}
}
