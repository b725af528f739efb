/*
 * Acts as the game-facing payment entry point: it holds product and price data and forwards store
 * calls to a platform manager. Init runs once and binds platformPayMgr to
 * GameworkPaymentAndroidMgr.Instance, so every forwarding call depends on Init having run first.
 * ProductDictionary is owned here but filled by the platform manager's AddProducts, and the static
 * PriceDict is replaced by the Android price callback and read by GetLocalPrice. BuyProduct builds
 * options from the product's consumable flag and forwards them after a short delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.norriria.gameworks
{
    public class GameworkPaymentMgr : SingletonMono<GameworkPaymentMgr>, IPaymentMgr
    {
        /// <summary>
        /// 价格表： key = productid ,value= productid, price, CurrenctType（国际货币代码）
        /// </summary>
        internal static Dictionary<string, GProductPrice> PriceDict = new Dictionary<string, GProductPrice>();

        #region 本地支付对象
        /// <summary>
        /// Set only by Init; methods that check it for null silently do nothing before that.
        /// </summary>
        private IPaymentMgr platformPayMgr;
        #endregion

        /// <summary>
        /// Guards Init so that the Android manager is initialised from here only once.
        /// </summary>
        private bool isInit = false; //default uninit.
        //cache productid -> product
        internal Dictionary<string, GameStoreProduct> ProductDictionary = new Dictionary<string, GameStoreProduct>();

        /// <summary>
        /// Passes onInitAction to the Android manager, which holds it until SetEnvironment is
        /// called.
        /// </summary>
        public void Init(Action onInitAction)
        {
            if (isInit) return;

            isInit = true;
            GameworkPaymentAndroidMgr.Instance.Init(onInitAction);
            platformPayMgr = GameworkPaymentAndroidMgr.Instance;
            return;
        }

        public void AddProducts(GameStoreProduct product)
        {
            // Before Init, the product is added directly; after Init, the platform manager adds it
            // to this same dictionary; duplicate IDs are skipped either way.
            if (platformPayMgr != null)
            {
                platformPayMgr.AddProducts(product);
            }
            else
            {
                //fallback
                if (!GameworkPaymentMgr.Instance.ProductDictionary.ContainsKey(product.ProductID))
                {
                    Debug.Log("[GameworksPaymentAndroidMgr]add product " + product.ProductID);
                    GameworkPaymentMgr.Instance.ProductDictionary.Add(product.ProductID, product);
                }
            }
        }

        /// <summary>
        /// Both of these need Init first, because platformPayMgr is dereferenced without a null
        /// check.
        /// </summary>
        public void SetEnvironment()
        {
            platformPayMgr.SetEnvironment();
        }
        public void GetPriceTable(Action<String> onPriceTableGetcallback)
        {
            platformPayMgr.GetPriceTable(onPriceTableGetcallback);
        }

        /// <summary>
        /// Fails with only a log when the product is unknown, which before Init is always the case
        /// because GetProductDictionary then returns a new empty dictionary. successCallback goes
        /// into the consumable or non-consumable slot matching the product, so the platform manager
        /// fires it on success either way.
        /// </summary>
        public void BuyProduct(string productID, Action<IPaymentCallbackMsg> successCallback, Action<IPaymentCallbackMsg> failCallback)
        {
            if (!Instance.GetProductDictionary().ContainsKey(productID))
            {
                Debug.LogErrorFormat("[GameworksPaymentMgr] product_id: [{0}] not exist, please try AddProducts()", productID);
                return;
            }

            var product = Instance.GetProductDictionary()[productID];
            var options = default(GameStorePurchaserOptions);

            if (product.Consumable)
            {
                options = new GameStorePurchaserOptions()
                {
                    product = productID,
                    consumableDelegate = successCallback,
                    nonconsumableDelegate = null,
                    failDelegate = failCallback,
                };
            }
            else
            {
                options = new GameStorePurchaserOptions()
                {
                    product = productID,
                    consumableDelegate = null,
                    nonconsumableDelegate = successCallback,
                    failDelegate = failCallback
                };
            }

            BuyProduct(options);
        }

        public void BuyProduct(GameStorePurchaserOptions option)
        {
            // Delays the purchase by 0.5 s through a coroutine; if platformPayMgr is still null at
            // that point, the purchase is dropped with no callback.
            StartCoroutine(CoroBuyItem(option, 0.5f));
        }


        private System.Collections.IEnumerator CoroBuyItem(GameStorePurchaserOptions option, float time)
        {
            yield return new WaitForSeconds(time);
            if(platformPayMgr != null)
            {
                platformPayMgr.BuyConsumable(option);
            }
        }

        /// <summary>
        /// Forwards at once, without the delay.
        /// </summary>
        [Obsolete]
        public void BuyConsumable(GameStorePurchaserOptions option)
        {
            if (platformPayMgr != null)
            {
                platformPayMgr.BuyConsumable(option);
            }
        }

        public Dictionary<string, GameStoreProduct> GetProductDictionary()
        {
            if(platformPayMgr!= null)
            {
                return platformPayMgr.GetProductDictionary();
            }
            // Before Init, a fresh empty dictionary is returned, so anything added to it is lost.
            return new Dictionary<string, GameStoreProduct>();
        }


        public void RestorePurchases(Action<String[]> p)
        {
            if (platformPayMgr != null)
            {
                platformPayMgr.RestorePurchases(p);
            }
        }

        public void EnablePaymentSandbox(bool value)
        {
            if(platformPayMgr != null)
            {
                platformPayMgr.EnablePaymentSandbox(value);
            }
        }

        /// <summary>
        /// Missing IDs get the default price record rather than null.
        /// </summary>
        public GProductPrice GetLocalPrice(String productId)
        {
            if (PriceDict.ContainsKey(productId))
            {
                return PriceDict[productId];
            }
            else
            {
                return GProductPrice.GetDefaultPrice();
            }
        }

        /// <summary>
        /// The match ignores case: "cny" and "JPY" both give "￥", "eur" gives "€", and any other
        /// code gives "$".
        /// </summary>
        public static string GetCurrencyTag(string CurrencyType)
        {
            if (CurrencyType.ToUpper().Equals("CNY"))
            {
                return "￥";
            }
            else if (CurrencyType.ToUpper().Equals("JPY"))
            {
                return "￥";
            }
            else if (CurrencyType.ToUpper().Equals("EUR"))
            {
                return "€";
            }
            else if (CurrencyType.ToUpper().Equals("EUR"))
            {
                return "€";
            }
            else
            {
                return "$";
            }
        }
    }
}
