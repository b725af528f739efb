using System.Linq;
using com.norriria.gameworks;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Stands in for a game's store screen, which this game has not: placed with `add`, it adds
    /// products, buys, restores and asks prices through GameworkPaymentMgr (or the PC stub) and
    /// logs each callback. It pays nothing itself.
    /// </summary>
    public class PlayerStore : MonoBehaviour
    {
        /// <summary>"id" or "id,consumable" (consumable unless false).</summary>
        public void AddProduct(string spec)
        {
            var p = spec.Split(',');
            GameworkPaymentMgr.Instance.AddProducts(new GameStoreProduct { ProductID = p[0], ProductName = p[0], ProductDesc = p[0], Consumable = p.Length < 2 || p[1] != "false" });
        }

        public void Buy(string productId)
        {
            GameworkPaymentMgr.Instance.BuyProduct(productId, m => Debug.Log("[Store] paid " + m.GetMsg()), m => Debug.Log("[Store] failed " + m.GetMsg()));
        }

        public void BuyOnPC(string productId)
        {
            GameworkPaymentPCStubMgr.Instance.BuyConsumable(new GameStorePurchaserOptions
            {
                product = productId,
                consumableDelegate = m => Debug.Log("[Store] paid " + m.GetMsg()),
                nonconsumableDelegate = m => Debug.Log("[Store] paid " + m.GetMsg()),
                failDelegate = m => Debug.Log("[Store] failed " + m.GetMsg()),
            });
        }

        public void Restore()
        {
            GameworkPaymentMgr.Instance.RestorePurchases(keys => Debug.Log("[Store] restored " + string.Join(",", keys)));
        }

        public void Prices()
        {
            var store = GameworkPaymentMgr.Instance;
            store.GetPriceTable(json => Debug.Log("[Store] prices " + string.Join(" ", store.GetProductDictionary().Keys
                .Select(id => id + "=" + GameworkPaymentMgr.GetCurrencyTag(store.GetLocalPrice(id).CurrencyType) + store.GetLocalPrice(id).Price))));
        }
    }
}
