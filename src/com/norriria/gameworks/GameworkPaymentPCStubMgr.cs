/*
 * Stands in for the Android payment manager where no native store exists, and answers every
 * request locally. It uses the same self-registering persistent singleton pattern, and its native
 * callback methods do nothing. Init runs the given callback at once. Buying a registered product
 * opens a fake store dialog loaded from Resources and hands it the delegates, while restore and
 * price requests answer immediately with empty results. Products are stored in
 * GameworkPaymentMgr's ProductDictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.norriria.gameworks
{
    [DisallowMultipleComponent]
    public class GameworkPaymentPCStubMgr : MonoBehaviour, IStoreCallback, IPaymentMgr
    {
        #region Singleton & Cached Data
        static GameworkPaymentPCStubMgr s_instance;

        public static GameworkPaymentPCStubMgr Instance
        {
            get
            {
                // AddComponent runs Awake at once, which registers the new component in
                // s_instance.
                if (s_instance == null)
                {
                    var go = new GameObject("GameworkPaymentAndroidMgr");
                    return go.AddComponent<GameworkPaymentPCStubMgr>();
                }
                return s_instance;
            }
        }

        bool m_bInitialized = false;

        public static bool Initialized
        {
            get { return Instance.m_bInitialized; }
        }
        #endregion

        #region MonoBehaviour
        private void Awake()
        {
            // A duplicate destroys its GameObject so that only one instance stays registered.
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
            // Only the registered instance clears the slot.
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
        /// The native result callbacks are no-ops here; purchase results come from the fake dialog
        /// instead.
        /// </summary>
        public void OnProcessPurchaseCallback(String callback)
        {
        }

        public void OnPurchaseFailedCallback(String callback)
        {
        }

        public void OnRestoreCallback(String callback)
        {
        }

        public void OnRequestPurchaseCallback(string callback)
        {
        }

        public void OnPriceGetCallback(String callback)
        {
        }

        private Action onInitAction;
        private Action<String> onPriceTableGet;

        private Action<IPaymentCallbackMsg> consumableDelegate;
        private Action<IPaymentCallbackMsg> nonconsumableDelegate;
        private Action<IPaymentCallbackMsg> failDelegate;
        private Action<string[]> restoreDelegate;

        /// <summary>
        /// Unlike the Android manager, this runs the callback immediately, so no SetEnvironment
        /// call is needed.
        /// </summary>
        public void Init(System.Action onInitCallback)
        {
            if (m_bInitialized)
            {
                return;
            }
            m_bInitialized = true;

            onInitAction = onInitCallback;

            Debug.LogWarning("GameworkPaymentPCStubMgr::Init()");
            if (onInitAction != null)
            {
                onInitAction();
            }
        }

        public void AddProducts(GameStoreProduct product)
        {
            if (!GameworkPaymentMgr.Instance.ProductDictionary.ContainsKey(product.ProductID))
            {
                Debug.Log("[GameworkPaymentPCStubMgr]add product " + product.ProductID);
                GameworkPaymentMgr.Instance.ProductDictionary.Add(product.ProductID, product);
            }
        }

        public void SetEnvironment()
        {

        }

        /// <summary>
        /// The delegates are stored in fields first because BuyProduct reads them from there.
        /// </summary>
        public void BuyConsumable(GameStorePurchaserOptions options)
        {
            consumableDelegate = options.consumableDelegate;
            nonconsumableDelegate = options.nonconsumableDelegate;
            failDelegate = options.failDelegate;
            BuyProduct(options.product);
        }


        /// <summary>
        /// The delegate matching the product's consumable flag must be set; if it is null, no
        /// dialog opens and nothing is reported.
        /// </summary>
        private void BuyProduct(string curProductID)
        {
            if (this.GetProductDictionary().ContainsKey(curProductID))
            {
                Debug.Log("product found :" + curProductID);
                var product = this.GetProductDictionary()[curProductID];
                if (product.Consumable)
                {
                    if (consumableDelegate != null)
                    {
                        // 显示购买面板
                        Debug.Log("consumableDelegate found :" + curProductID);
                        // The dialog is parented under this persistent object and receives the
                        // delegates directly, so clearing the fields afterwards does not affect
                        // it.
                        FakeStoreDialog dialogPref = Resources.Load<FakeStoreDialog>("UI/_Gameworks_FakeStoreDialog");
                        FakeStoreDialog dialog = MonoBehaviour.Instantiate(dialogPref);
                        dialog.gameObject.transform.SetParent(this.gameObject.transform);
                        dialog.ButItem(curProductID, consumableDelegate, failDelegate);

                    }
                }
                else
                {
                    if (nonconsumableDelegate != null)
                    {
                        // 显示购买面板
                        Debug.Log("nonconsumableDelegate found :" + curProductID);
                        FakeStoreDialog dialogPref = Resources.Load<FakeStoreDialog>("UI/_Gameworks_FakeStoreDialog");
                        FakeStoreDialog dialog = MonoBehaviour.Instantiate(dialogPref);
                        dialog.gameObject.transform.SetParent(this.gameObject.transform);
                        dialog.ButItem(curProductID, nonconsumableDelegate, failDelegate);
                    }
                }
            }
            else
            {
                // For an unknown product, the alert is only logged, failure is reported with the
                // text "product not found", and the delegates are cleared.
                string resultCode = "product not found";
                ShowSystemAlert("错误", "暂时无法购买指定的商品");
                if (failDelegate != null)
                {
                    this.failDelegate(new PaymentCallbackMsg(resultCode));
                }

                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;
                return;
            }
            consumableDelegate = null;
            nonconsumableDelegate = null;
            failDelegate = null;
        }

        /// <summary>
        /// Answers at once with an empty array; p must not be null, since it is invoked without a
        /// check.
        /// </summary>
        public void RestorePurchases(Action<String[]> p)
        {
            restoreDelegate = null;
            Debug.LogWarning("RestorePurchasesore ");
            restoreDelegate = p;
            restoreDelegate(new string[0]);
        }

        /// <summary>
        /// Replies synchronously with an empty JSON object and leaves PriceDict untouched.
        /// </summary>
        public void GetPriceTable(Action<string> onPriceTableGetcallback)
        {
            onPriceTableGetcallback("{}");
        }

        /// <summary>
        /// Only logs the text; no dialog is shown.
        /// </summary>
        public void ShowSystemAlert(string title, string desc)
        {
            Debug.Log(title + ":" + desc);
        }

        public void EnablePaymentSandbox(bool actived)
        {
            Debug.LogFormat("Sandbox enabled :{0}", actived);
        }

        public Dictionary<string, GameStoreProduct> GetProductDictionary()
        {
            return GameworkPaymentMgr.Instance.ProductDictionary;
        }
    }
}
