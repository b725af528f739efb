using System;

namespace com.norriria.gameworks
{
    /// <summary>
    /// One purchase: the product and the callbacks for its result.
    /// </summary>
    public class GameStorePurchaserOptions
    {
        public string product;
        public Action<IPaymentCallbackMsg> consumableDelegate;
        public Action<IPaymentCallbackMsg> nonconsumableDelegate;
        public Action<IPaymentCallbackMsg> failDelegate;
    }
}
