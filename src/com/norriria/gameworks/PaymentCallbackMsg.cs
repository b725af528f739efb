/*
 * Carries one message string to payment callbacks; the parameterless constructor leaves it empty,
 * and GetMsg returns whatever was stored.
 */
using UnityEngine;

namespace com.norriria.gameworks
{  
    /// <summary>
    /// Store callback
    /// </summary>
    public class PaymentCallbackMsg : IPaymentCallbackMsg
    {

        string tMsg = string.Empty;

        public PaymentCallbackMsg()
        {
        }

        public PaymentCallbackMsg(string msg)
        {
            this.tMsg = msg;
        }

        public string GetMsg()
        {
            return tMsg;
        }
    }
}
