/*
 * Bridges in-game purchases to a native Android plugin reached through a JNI object, and turns the
 * plugin's string replies back into C# callbacks. A caller runs Init, which builds the plugin
 * bridge, then SetEnvironment, which fires the stored init callback. BuyConsumable stores success
 * and failure delegates and starts a purchase; the result arrives later through
 * OnProcessPurchaseCallback or OnPurchaseFailedCallback, which clear the isPurchasing guard.
 * Products and prices live on GameworkPaymentMgr: its ProductDictionary is read and filled here,
 * and its static PriceDict is replaced by OnPriceGetCallback. Purchase requests and successes are
 * also broadcast as GameEventMgr events for recording.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

namespace com.norriria.gameworks
{
    /// <summary>
    /// android platform payment manger
    /// </summary>
    [DisallowMultipleComponent]
    public class GameworkPaymentAndroidMgr : MonoBehaviour,IStoreCallback , IPaymentMgr
    {

        #region Singleton & Cached Data
        /// <summary>
        /// Holds the live component; it is set in Awake or OnEnable and cleared in OnDestroy only
        /// by the component that owns it.
        /// </summary>
        static GameworkPaymentAndroidMgr s_instance;

        public static GameworkPaymentAndroidMgr Instance
        {
            // On first use this creates a new GameObject; AddComponent runs Awake immediately,
            // which stores the new component in s_instance and marks it DontDestroyOnLoad, so the
            // returned component and s_instance are the same object.
            get
            {
                if (s_instance == null)
                {
                    var go = new GameObject("GameworkPaymentAndroidMgr");
                    return go.AddComponent<GameworkPaymentAndroidMgr>();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Set once by Init and never reset, which makes every later Init call a no-op.
        /// </summary>
        bool m_bInitialized = false;

        /// <summary>
        /// Reading this property creates the manager if none exists yet.
        /// </summary>
        public static bool Initialized
        {
            get { return Instance.m_bInitialized; }
        }
        #endregion

        #region MonoBehaviour
        private void Awake()
        {
            // A second copy destroys its whole GameObject so that only the first component stays
            // registered.
            if (s_instance != null)
            {
                Destroy(gameObject);
                return;
            }

            s_instance = this;
            DontDestroyOnLoad(gameObject);
        }

        private void OnEnable()
        {
            // Reclaims the empty slot, for example after the previous owner was destroyed.
            if (s_instance == null)
            {
                s_instance = this;
            }

            if (!m_bInitialized)
            {
                return;
            }


        }

        private void OnDestroy()
        {
            // Only the registered instance clears s_instance, so destroying a rejected duplicate
            // leaves the live one in place.
            if (s_instance != this)
            {
                return;
            }

            s_instance = null;

            if (!m_bInitialized)
            {
                return;
            }
        }

        private void Update()
        {
            if (!m_bInitialized)
            {
                return;
            }

        }

        #endregion

        /// <summary>
        /// Blocks overlapping purchases; BuyProduct sets it, and on Android it stays true until a
        /// native purchase callback clears it.
        /// </summary>
        private bool isPurchasing = false;

        //service call.
        private Action onInitAction;
        /// <summary>
        /// Receives the raw price JSON from OnPriceGetCallback; the init callback above is only
        /// stored by Init and is invoked by SetEnvironment.
        /// </summary>
        private Action<String> onPriceTableGet;

        /// <summary>
        /// Delegates for the purchase in flight; BuyConsumable overwrites all three, and most
        /// finished paths set them back to null.
        /// </summary>
        private Action<IPaymentCallbackMsg> consumableDelegate;
        private Action<IPaymentCallbackMsg> nonconsumableDelegate;
        private Action<IPaymentCallbackMsg> failDelegate;
        private Action<string[]> restoreDelegate;

        /// <summary>
        /// Cached Java bridge, filled by Init or lazily by SetEnvironment, ShowSystemAlert and
        /// EnablePaymentSandbox; the Internal_ wrappers look the bridge up again on each call
        /// instead of using this field.
        /// </summary>
        private AndroidJavaObject mBridgeInstance;

        /// <summary>
        /// The flag is set before the bridge is built, and the callback is only stored here, so
        /// callers learn that setup finished only after calling SetEnvironment.
        /// </summary>
        public void Init(Action onInitCallback)
        {
            if (m_bInitialized)
            {
                return;
            }
            m_bInitialized = true;

            // Builds a Java object of the bridge class and calls its static GetInstance to obtain
            // the shared plugin instance.
            var _mGameworksClass = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME);
            mBridgeInstance = _mGameworksClass.CallStatic<AndroidJavaObject>("GetInstance");
            mBridgeInstance.Call("InitPlugin");
            onInitAction = onInitCallback;
        }

        public void SetEnvironment()
        {
            Debug.Log("mGameworksInstance.Call(SetEnvironment);");
            // Creates the bridge on demand, so this also works when Init has not run.
            if (mBridgeInstance == null)
            {
                var _mGameworksClass = new AndroidJavaObject(AndroidConfig.MGR_CLASS_NAME);
                mBridgeInstance = _mGameworksClass.CallStatic<AndroidJavaObject>("GetInstance");
            }
            mBridgeInstance.Call("SetEnvironment");

            Debug.Log("onInitAction.Invoke();");
            // This is where the callback passed to Init fires.
            if (onInitAction != null)
            {
                onInitAction.Invoke();
            }
        }

        /// <summary>
        /// Returns GameworkPaymentMgr's own dictionary, so additions through AddProducts are
        /// visible to every manager that reads it.
        /// </summary>
        public Dictionary<string, GameStoreProduct> GetProductDictionary()
        {
            return GameworkPaymentMgr.Instance.ProductDictionary;
        }

        public void AddProducts(GameStoreProduct product)
        {
            // Duplicate IDs are ignored, so the first registration for an ID wins.
            if (!GameworkPaymentMgr.Instance.ProductDictionary.ContainsKey(product.ProductID))
            {
                Debug.Log("[GameworksPaymentAndroidMgr]add product " + product.ProductID);
                GameworkPaymentMgr.Instance.ProductDictionary.Add(product.ProductID, product);
            }
        }

        /// <summary>
        /// There are three outcomes. Off Android, the purchase is simulated at once with no network
        /// or native call. On Android, a missing network or an unknown product fails at once.
        /// Otherwise an order string goes to the plugin, and the method returns with isPurchasing
        /// still true.
        /// </summary>
        private void BuyProduct(string curProductID)
        {
            // A purchase is already pending, so this call returns without invoking any delegate.
            if (isPurchasing)
            {
                return;
            }
            isPurchasing = true;

            // In the editor and on other platforms, a registered product succeeds immediately
            // through the consumable or non-consumable delegate, and an unknown one fails.
            if (Application.platform != RuntimePlatform.Android)
            {
                if (this.GetProductDictionary().ContainsKey(curProductID))
                {
                    Debug.Log("product found :" + curProductID);
                    var product = this.GetProductDictionary()[curProductID];
                    if (product.Consumable)
                    {
                        if (consumableDelegate != null)
                        {
                            consumableDelegate(new PaymentCallbackMsg(curProductID));
                        }
                    }
                    else
                    {
                        if (nonconsumableDelegate != null)
                        {
                            nonconsumableDelegate(new PaymentCallbackMsg(curProductID));
                        }
                    }
                }
                else
                {
                    Debug.LogError("not product found :" + curProductID);
                    if (failDelegate != null)
                    {
                        failDelegate(new PaymentCallbackMsg("Item not avaliable."));
                    }
                }

                // Clears the delegates so they cannot fire again, and allows the next purchase.
                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;
                isPurchasing = false;
            }
            else if (!Internal_GetNetworkAndIMEI())
            {
                // The plugin reports no usable network; after the alert and the failure callback,
                // control falls through to the reset at the end, which also clears isPurchasing.
                ShowSystemAlert("错误", "当前网络不可用。\n请确认已开启网络或已获取网络权限");
                if (failDelegate != null)
                {
                    failDelegate(new PaymentCallbackMsg("Network Error"));
                }
                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;
            }
            else if (this.GetProductDictionary().ContainsKey(curProductID))
            {
                var product = this.GetProductDictionary()[curProductID];
                // A null entry falls through to the common reset below without reporting anything.
                if (product != null)
                {
                    Debug.Log("product=" + product);
                    Debug.Log("product.isConsumable=" + product.Consumable);

                    // Builds the order string as id,name,desc,consumable with a trailing comma. A
                    // consumable "gem10" named "Gems" with the description "Ten gems" gives
                    // "gem10,Gems,Ten gems,true,". Values are joined without escaping, so a comma
                    // inside one adds a field.
                    StringBuilder strBuilder = new StringBuilder();

                    strBuilder.Append(product.ProductID);
                    strBuilder.Append(",");
                    strBuilder.Append(product.ProductName);
                    strBuilder.Append(",");
                    strBuilder.Append(product.ProductDesc);
                    strBuilder.Append(",");
                    if (product.Consumable)
                    {
                        strBuilder.Append("true");
                    }
                    else
                    {
                        strBuilder.Append("false");
                    }
                    strBuilder.Append(",");

                    Internal_PurchaseItem(strBuilder.ToString());
                    // Returning here keeps isPurchasing true and the delegates set, because the
                    // outcome arrives later through OnProcessPurchaseCallback or
                    // OnPurchaseFailedCallback.
                    return;
                }
            }
            else
            {
                // For an unknown product on Android, the code alerts, reports failure, then falls
                // through to the reset.
                ShowSystemAlert("错误", "暂时无法购买指定的商品");
                if (failDelegate != null)
                {
                    failDelegate(new PaymentCallbackMsg("Item not avaliable."));
                }
                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;
            }

            // Common reset for every path that did not hand the order off to the plugin.
            consumableDelegate = null;
            nonconsumableDelegate = null;
            failDelegate = null;
            isPurchasing = false;

        }

        /// <summary>
        /// Without network, the previous delegate is dropped and no restore is requested, so p is
        /// never called; otherwise the result arrives in OnRestoreCallback.
        /// </summary>
        public void RestorePurchases(Action<String[]> p)
        {
            restoreDelegate = null;
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                Debug.LogWarning("RestorePurchases ");
                restoreDelegate = p;
                Internal_RestorePurchase();
            }
        }

       
        /// <summary>
        /// The delegates are stored in fields before BuyProduct runs, because both the simulated
        /// path and the native callbacks read them from there.
        /// </summary>
        public void BuyConsumable(GameStorePurchaserOptions options)
        {
            consumableDelegate = options.consumableDelegate;
            nonconsumableDelegate = options.nonconsumableDelegate;
            failDelegate = options.failDelegate;
            BuyProduct(options.product);
        }

        /// <summary>
        /// Asks the plugin to run its SaveInventory; OnRestoreCallback calls this after reporting
        /// the restored items.
        /// </summary>
        public void SavePaymentState()
        {
            Internal_SavePayState();
        }

        /// <summary>
        /// The callback is stored and called later from OnPriceGetCallback.
        /// </summary>
        public void GetPriceTable(Action<String> onPriceTableGetcallback)
        {
            onPriceTableGet = onPriceTableGetcallback;
            Internal_GetPriceTable();
        }

        #region native SDK call wrapper
        /// <summary>
        /// Each wrapper looks up the bridge singleton anew instead of using mBridgeInstance, so it
        /// works without Init; each one is a plain JNI call by method name.
        /// </summary>
        internal void Internal_PurchaseItem(string order)
        {
            var _mGameworksClass = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject _mGameworksInstance = _mGameworksClass.CallStatic<AndroidJavaObject>("GetInstance");
            _mGameworksInstance.Call("PurchaseItem", order);
        }

        internal void Internal_RestorePurchase()
        {
            var _mGameworksClass = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject _mGameworksInstance = _mGameworksClass.CallStatic<AndroidJavaObject>("GetInstance");
            _mGameworksInstance.Call("RestorePurchase");
        }

        /// <summary>
        /// Its boolean result decides whether BuyProduct may place an Android order.
        /// </summary>
        internal bool Internal_GetNetworkAndIMEI()
        {
            //Only android
            var _mGameworksClass = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject _mGameworksInstance = _mGameworksClass.CallStatic<AndroidJavaObject>("GetInstance");
            return _mGameworksInstance.Call<bool>("GetNetworkAndIMEI");
        }

        /// <summary>
        /// Returns the plugin's text for the named asset and logs it.
        /// </summary>
        internal string Internal_ReadFromAssets(string configName)
        {
            var _mGameworksClass = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject _mGameworksInstance = _mGameworksClass.CallStatic<AndroidJavaObject>("GetInstance");
            Debug.Log("[PAYMENTMGR] Internal_ReadFromAssets:" + configName);
            string c = _mGameworksInstance.Call<string>("ReadTextFileFromAssets", configName);
            Debug.Log(c);
            return c;
        }

        internal void Internal_SavePayState()
        {
            var _mGameworksClass = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject _mGameworksInstance = _mGameworksClass.CallStatic<AndroidJavaObject>("GetInstance");
            _mGameworksInstance.Call("SaveInventory");
        }

        internal void Internal_GetPriceTable()
        {
            var _mGameworksClass = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject _mGameworksInstance = _mGameworksClass.CallStatic<AndroidJavaObject>("GetInstance");
            _mGameworksInstance.Call("GetPriceTable");
        }
       #endregion
        #region NativeCallBack

        /// <summary>
        /// Parses productId,resultCode,orderId, and needs at least three fields once the string
        /// contains a comma. Example: "gem10,code,A1", where code equals RESULT_CODE_SUCCESS and
        /// gem10 is a registered consumable. A success record for A1 is sent if gem10 is in
        /// PriceDict, and then consumableDelegate receives the whole string.
        /// </summary>
        public void OnProcessPurchaseCallback(String callbackStr)
        {
            // Cleared first so that a new purchase can start whatever the outcome.
            isPurchasing = false;
            Debug.LogWarning("OnProcessPurchaseCallback" + callbackStr);
            if (callbackStr.Contains(","))
            {
                string[] splitItem = callbackStr.Split(',');

                string ProductId = splitItem[0];
                string resultCode = splitItem[1];
                string orderId = splitItem[2];

                //充值成功
                if (resultCode.Equals(GamepayConst.RESULT_CODE_SUCCESS) && this.GetProductDictionary().ContainsKey(ProductId))
                {
                    // Success needs both the success code and a product registered in
                    // ProductDictionary; anything else goes to failDelegate.
                    var product = this.GetProductDictionary()[ProductId];

                    // Success is recorded only for products that have an entry in PriceDict.
                    if (GameworkPaymentMgr.PriceDict.ContainsKey(ProductId))
                    {
                        // 付款成功之后的记录处理
                        OnRecordPurchaseSuccsee(orderId, ProductId);
                    }

                    if (product.Consumable)
                    {
                        Debug.LogWarning("consumableDelegate" + callbackStr);
                        if (this.consumableDelegate != null)
                        {
                            // The delegate receives the whole raw callback string, not only the
                            // order ID; the delegates are cleared only on this success path.
                            this.consumableDelegate(new PaymentCallbackMsg(callbackStr));
                            this.consumableDelegate = null;
                            this.nonconsumableDelegate = null;
                            this.failDelegate = null;
                            return;
                        }
                    }
                    else
                    {
                        Debug.LogWarning("nonconsumableDelegate" + callbackStr);
                        if (this.nonconsumableDelegate != null)
                        {
                            this.nonconsumableDelegate(new PaymentCallbackMsg(callbackStr));
                            this.consumableDelegate = null;
                            this.nonconsumableDelegate = null;
                            this.failDelegate = null;
                            return;
                        }
                    }
                }
                else
                {
                    // Failure paths call failDelegate but leave all three delegates set until the
                    // next BuyConsumable replaces them.
                    if (this.failDelegate != null)
                    {
                        this.failDelegate(new PaymentCallbackMsg(callbackStr));
                    }
                    return;
                }
            }
            else
            {
                if (this.failDelegate != null)
                {
                    this.failDelegate(new PaymentCallbackMsg(callbackStr));
                }
                return;
            }

            //失败了，但是不知道啥情况
            if (this.failDelegate != null)
            {
                // Reached when a success result finds no delegate for the product's type, so the
                // failure delegate is called instead.
                this.failDelegate(new PaymentCallbackMsg(callbackStr));
            }
        }

        /// <summary>
        /// Clears the purchase guard and forwards the plugin's text to failDelegate; the delegates
        /// are not cleared here.
        /// </summary>
        public void OnPurchaseFailedCallback(String callbackStr)
        {
            isPurchasing = false;
           
            Debug.LogWarning("OnPurchaseFailedCallback");
            if (this.failDelegate != null)
            {
                this.failDelegate(new PaymentCallbackMsg(callbackStr));
            }
        }

        /// <summary>
        /// Expects a JSON object that maps a product ID to a string, and only values exactly equal
        /// to "true" count. {"a":"true","b":"false"} yields ["a"]. Input without braces, or input
        /// that fails to parse, yields an empty array.
        /// </summary>
        public void OnRestoreCallback(String callbackStr)
        {
            List<string> haspurchasedquestlist = new List<string>();
            Dictionary<string, string> purchaseJson = new Dictionary<string, string>();
            if (callbackStr.Contains("{") && callbackStr.Contains("}"))
            {
                try
                {
                    // Parse errors are swallowed, which leaves the empty dictionary.
                    purchaseJson = FrameworkUtils.JsonDeserialize<Dictionary<string, string>>(callbackStr);
                }
                catch (Exception)
                {

                }
            }
            foreach (var key in purchaseJson.Keys)
            {
                if (purchaseJson[key].Equals("true"))
                {
                    haspurchasedquestlist.Add(key);
                }
            }

            string[] result = haspurchasedquestlist.ToArray();
            // After the items are delivered, the plugin is asked to save its inventory; the
            // delegate stays set, so a later restore callback reaches it again.
            if (restoreDelegate != null)
            {
                Debug.LogWarning("OnRestoreCallback:" + callbackStr);
                restoreDelegate(result);
                SavePaymentState();
                return;
            }
            else
            {
                Debug.LogWarning("OnRestoreCallback delegate is null");
            }
            restoreDelegate = null;
        }

        // 认领始发 
        public void OnRequestPurchaseCallback(string callback)
        {
            // Handles orderId,productId,discountPrice,paymentMethod, and fewer than four fields
            // records nothing. The recorded price and currency come from GetLocalPrice, not from
            // discountPrice, so a product missing from PriceDict is recorded at "0" CNY.
            Debug.LogWarning("OnRequestPurchaseCallback :" + callback);
            string orderId = string.Empty;
            string productId = string.Empty;
            string discountPrice = string.Empty;
            string paymentMethod = string.Empty;

            if (callback.Contains(","))
            {
                string[] splitItem = callback.Split(',');
              
                // orderId,productId,discountPrice,paymentMethod
                if (splitItem.Length >= 4)
                {
                    orderId = splitItem[0];
                    productId = splitItem[1];
                    discountPrice = splitItem[2];
                    paymentMethod = splitItem[3];

                    // 记录：总收入
                    GProductPrice price = GameworkPaymentMgr.Instance.GetLocalPrice(productId);
                    OnRecordPurchaseRequest(orderId, productId, price.Price, price.CurrencyType, paymentMethod);
                }
            }
        }

        /// <summary>
        /// Replaces the whole static PriceDict when the JSON parses; on a parse error the old table
        /// stays and the error is logged. The raw string goes to onPriceTableGet either way.
        /// </summary>
        public void OnPriceGetCallback(String callback)
        {
            Debug.LogWarning("OnPriceGetCallback :" + callback);
            Dictionary<string, GProductPrice> price_dict;

            if (callback.Contains("{") && callback.Contains("}"))
            {
                try
                {
                    price_dict = FrameworkUtils.JsonDeserialize<Dictionary<string, GProductPrice>>(callback);
                    GameworkPaymentMgr.PriceDict = price_dict;
                }
                catch (Exception ex)
                {
                    Debug.LogError( (ex.Message).ToString());
                }
            }

            if (onPriceTableGet != null)
            {
                onPriceTableGet(callback);
            }
        }

        #endregion

        #region Utils and Config
        /// <summary>
        /// Logs the text, builds the bridge if needed, and asks the plugin to show a native dialog.
        /// </summary>
        public void ShowSystemAlert(string title, string desc)
        {
            Debug.LogWarning(title + ":" + desc);
            if (mBridgeInstance == null)
            {
                var _mGameworksClass = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
                mBridgeInstance = _mGameworksClass.CallStatic<AndroidJavaObject>("GetInstance");
            }
            mBridgeInstance.Call("ShowAlartDialog", title, desc);
        }
        #endregion
        #region config file
        /// <summary>
        /// Holds the bridge class name used by every JNI lookup in this file, plus a deserialisable
        /// config record.
        /// </summary>
        public class AndroidConfig
        {
            /// <summary>
            /// Each bridge lookup reads this at call time, so changing it before the first lookup
            /// switches the Java class that is used.
            /// </summary>
            public static string MGR_CLASS_NAME = "com.norriria.unitybridge.UnityBridge";

            [Serializable]
            public class QAndroidConfigFile
            {
                public string WXPAY_APP_ID;
                public string ALIPAY_APP_ID;
                public string SUB_CHANNEL_ID;
                public string PRUCHASE_BASE_UR;
                public bool USE_DEBUG_MODE;
                /// <summary>
                /// Both default to true, and that is also what the fallback in Load returns.
                /// </summary>
                public bool ACTIVE_ALIPAY = true;
                public bool ACTIVE_WXPAY = true;
            }

            public AndroidConfig.QAndroidConfigFile Config;
            /// <summary>
            /// Replaces Config with the record parsed by Load.
            /// </summary>
            public void ReadConfig(string json)
            {
                AndroidConfig.QAndroidConfigFile q_config = Load(json);
                Config = q_config;
            }

            public static AndroidConfig.QAndroidConfigFile Load(string json)
            {
                // Strips byte-order-mark characters from both ends before the brace check and the
                // parse.
                json = json.Trim(new char[] { '\uFEFF' }); //Char.ConvertFromUtf32(65279)
                // Text lacking either brace yields a default record instead of an exception; parse
                // errors inside the braces are not caught here.
                if (json.Contains("{") && json.Contains("}"))
                {
                    UnityEngine.Debug.Log("Load QAndroidConfigFile... ok");
                    return FrameworkUtils.JsonDeserialize<AndroidConfig.QAndroidConfigFile>(json);
                }
                else
                {
                    UnityEngine.Debug.Log("Load QAndroidConfigFile... failed");
                    return new AndroidConfig.QAndroidConfigFile();
                }
            }
        }
        #endregion

        /// <summary>
        /// Lazily builds the bridge as SetEnvironment does, then passes the flag to the plugin.
        /// </summary>
        public void EnablePaymentSandbox(bool actived)
        {
            Debug.LogFormat("Sandbox enabled :{0}", actived);
            if (mBridgeInstance == null)
            {
                var _mGameworksClass = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
                mBridgeInstance = _mGameworksClass.CallStatic<AndroidJavaObject>("GetInstance");
            }
            mBridgeInstance.Call("EnablePaymentSandbox", actived);
        }

        #region 记录购买结果记录
        /// <summary>
        /// 记录支付请求 orderId = 支付订单号， 
        /// 同时支付钱才记录:
        /// orderId,productId,price_yuan,currencyType,paymentMethod
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="productId"></param>
        /// <param name="price_yuan"></param>
        /// <param name="currencyType"></param>
        /// <param name="paymentMethod"></param>
        public void OnRecordPurchaseRequest(string orderId,string productId, string price_yuan, string currencyType, string paymentMethod)
        {
            // An unparsable price leaves 0: "6.00" gives 6, while "abc" or null gives 0.
            float price_yuan_f = 0f;
            float.TryParse(price_yuan, out price_yuan_f);
            // Sends the record as a GAMEWORKS_INTERNAL event, with the price converted to a float.
            Singleton<GameEventMgr>.Instance.Send<TGlobalEvents>(TGlobalEvents.RECORD_PURCHASE_REQUEST, TEventLayer.LayerEnum.GAMEWORKS_INTERNAL, 
                orderId, productId, price_yuan_f, currencyType, paymentMethod);
        }

        /// <summary>
        /// 记录支付成功 orderId = WxPay.RequestWxPay(orderInfoArr) 的结果
        /// StringBuilder b = new StringBuilder();
        /// b.Append(productId); b.Append(",");
        /// b.Append(resultCode); b.Append(",");
        /// b.Append(orderId);
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="productId"></param>
        public void OnRecordPurchaseSuccsee(string orderId, string productId)
        {
            // Called from OnProcessPurchaseCallback on success, and carries only the order and
            // product IDs.
            Singleton<GameEventMgr>.Instance.Send<TGlobalEvents>(TGlobalEvents.RECORD_PURCHASE_PURCHASE_SUCCESS, TEventLayer.LayerEnum.GAMEWORKS_INTERNAL,
               orderId, productId);
        }

        /// <summary>
        /// StringBuilder b = new StringBuilder();
        /// b.Append(productId); b.Append(",");
        /// b.Append(resultCode); b.Append(",");
        /// b.Append(orderId);
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="productId"></param>
        public void OnRecordPurchaseFail(string orderId, string productId)
        {
            // Same payload as the success record, sent under the failure event.
            Singleton<GameEventMgr>.Instance.Send<TGlobalEvents>(TGlobalEvents.RECORD_PURCHASE_PURCHASE_FAIL, TEventLayer.LayerEnum.GAMEWORKS_INTERNAL,
             orderId, productId);
        }

        #region 不产生订单情况下的购买记录
        /// <summary>
        /// 用于不产生订单情况下的购买结果记录 （工会购买成功）
        /// </summary>
        /// <param name="tradeNo"></param>
        /// <param name="productId"></param>
        /// <param name="price_yuan"></param>
        /// <param name="currencyType"></param>
        /// <param name="tradeType"></param>
        public void OnRecordPurchaseSuccessOnly(string tradeNo, string productId, string price_yuan, string currencyType, string tradeType)
        {
            // Uses the same price parsing as OnRecordPurchaseRequest, with tradeNo in place of an
            // order ID.
            float price_yuan_f = 0f;
            float.TryParse(price_yuan, out price_yuan_f);
            Singleton<GameEventMgr>.Instance.Send<TGlobalEvents>(TGlobalEvents.RECORD_PURCHASE_PURCHASE_SUCCESSONLY, TEventLayer.LayerEnum.GAMEWORKS_INTERNAL,
                tradeNo, productId, price_yuan_f, currencyType, tradeType);
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// original native SDK callback result.
    /// </summary>
    public class GamepayConst
    {
        public const int REQUEST_TYPE_ALIPAY = 0;
        public const int REQUEST_TYPE_WXPAY = 1;

        /// <summary>
        /// The codes are strings because they are compared with string Equals against the second
        /// comma field of a purchase callback.
        /// </summary>
        public const string RESULT_CODE_SUCCESS = "9000";
        public const string RESULT_CODE_PAYING = "8000";
        public const string RESULT_CODE_FAIL = "4000";
        public const string RESULT_CODE_CANCEL = "6001";
        public const string RESULT_CODE_NETWORK_ERR = "6002";
        public const string RESULT_CODE_UNKNOWN = "6004";
        public const string RESULT_CODE_ALLUNKNOWN = "0000";

        public const string UNKNOWN = "unknown";

        public const string REQUEST_STATE_PURCHASE = "dopurchase";
        public const string REQUEST_STATE_RESTORE = "restorepurchase";

        public const string REQUEST_PAYMETHOD_ALIPAY = "alipay";
        public const string REQUEST_PAYMETHOD_WXPAY = "wxpay";
    }

    /// <summary>
    /// 价格数据：key = productid
    /// {"gameworks_001":{"ProductID":"99999","Price":"8.77","LocalizedPrice":"￥8.77","CurrencyType":"EUR"},
    ///     "gameworks_002":{"ProductID":"99999","Price":"8.77","LocalizedPrice":"￥8.77","CurrencyType":"EUR"}}
    /// </summary>
    public class GProductPrice
    {
        /// <summary>
        /// Price stays a string; OnRequestPurchaseCallback passes it on unparsed, and
        /// OnRecordPurchaseRequest turns it into a float.
        /// </summary>
        public string ProductID;
        public string Price;
        public string LocalizedPrice;
        public string CurrencyType;

        /// <summary>
        /// Leaves every field null.
        /// </summary>
        public GProductPrice()
        {

        }

        /// <summary>
        /// LocalizedPrice is set to the bare price, with no currency symbol.
        /// </summary>
        public GProductPrice(string productId, string price, string currencyType)
        {
            ProductID = productId;
            Price = price;
            LocalizedPrice = price;
            CurrencyType = currencyType;
        }

        // 默认没有数据事 rmb
        public static GProductPrice GetDefaultPrice()
        {
            // Fallback for products missing from PriceDict: ProductID is the literal text "null",
            // the price is "0" and the currency is CNY.
            return new GProductPrice("null","0","CNY");
        }

        /// <summary>
        /// On a parse exception the stack trace is logged and an empty dictionary is returned.
        /// </summary>
        public static Dictionary<string, GProductPrice> ParseJsonData(string value)
        {
            Dictionary <string, GProductPrice> dict= new Dictionary<string, GProductPrice>();
            try
            {
                dict = FrameworkUtils.JsonDeserialize<Dictionary<string, GProductPrice>>(value);
               
            }catch(Exception e)
            {
                Debug.LogError(e.StackTrace);
            }
            return dict;
        }
    }
}
