using System;
using System.Collections.Generic;

namespace com.norriria.gameworks
{
    /// <summary>
    /// A platform payment manager, as GameworkPaymentMgr calls it.
    /// </summary>
    public interface IPaymentMgr
    {
        void AddProducts(GameStoreProduct product);

        void SetEnvironment();

        void GetPriceTable(Action<String> onPriceTableGetcallback);

        void BuyConsumable(GameStorePurchaserOptions option);

        Dictionary<string, GameStoreProduct> GetProductDictionary();

        void RestorePurchases(Action<String[]> p);

        void EnablePaymentSandbox(bool value);
    }
}
