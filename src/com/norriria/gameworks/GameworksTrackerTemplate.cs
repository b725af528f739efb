/*
 * Base class for analytics trackers. Every hook does nothing by default, so a subclass such as the
 * TapDB tracker overrides only what it supports, and callers can use any tracker through this
 * type. GetChannelID falls back to the same value the TapDB tracker uses.
 */
using UnityEngine;

namespace com.norriria.gameworks
{
	public abstract class GameworksTrackerTemplate : MonoBehaviour
	{
		public virtual void Init() { }
		public virtual string GetChannelID()
		{
			return "welletec8";
		}
		public virtual void SetChargeRecordEnabled(bool value) { }
		public virtual void RecordUser() { }
		public virtual void RecordServer(string serverName) { }
		public virtual void OnRecordPurchaseRequest(string orderId, string productId, float price, string currencyType, string paymentMethod) { }
		public virtual void OnRecordPurchaseSuccess(string orderId, string productId) { }
		public virtual void OnRecordPurchaseFail(string orderId, string productId) { }
		public virtual void OnRecordPurchaseSuccessOnly(string orderId, string productId, float price, string currencyType, string paymentMethod) { }
	}

}
