using System;

namespace com.norriria.gameworks
{
    /// <summary>
    /// The native store's answers, sent to the payment manager's object by name.
    /// </summary>
    public interface IStoreCallback
    {
        void OnProcessPurchaseCallback(String callbackStr);

        void OnPurchaseFailedCallback(String callbackStr);

        void OnRestoreCallback(String callbackStr);

        void OnRequestPurchaseCallback(string callback);

        void OnPriceGetCallback(String callback);
    }
}
