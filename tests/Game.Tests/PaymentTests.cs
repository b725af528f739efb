/*
 * Drives the framework start-up and the store's purchase flow through the player. It checks what
 * reaches the Android bridge, seen as log lines, and what the store reports. Each test starts with
 * a PlayerStore on BGLayer holding products gem and key. Deliver plays the bridge's answers back
 * by sending callbacks to GameworkPaymentAndroidMgr. Some tests set EngineHost.Reachability, which
 * Dispose clears before the shared cleanup.
 */
using System.Linq;
using com.norriria.gameworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The framework start-up (WelletecRec in Bootstrap), and payments through PlayerStore (the
    /// player's store screen) and the Android bridge's callbacks.
    /// </summary>
    public class PaymentTests : GameTest
    {
        public PaymentTests()
        {
            Run("add BGLayer PlayerStore", "send BGLayer AddProduct gem", "send BGLayer AddProduct key,false");
        }

        public override void Dispose()
        {
            EngineHost.Reachability = null;
            base.Dispose();
        }

        /// <summary>
        /// Counts matching log lines, so a repeated call or outcome shows as more than one.
        /// </summary>
        static int Count(string text) { return EngineHost.Lines.Count(l => l.Contains(text)); }

        void Deliver(string callback, string arg) { Run("send GameworkPaymentAndroidMgr " + callback + " " + arg); }

        [Fact]
        public void StartUpRunsOnceAndASecondCopyDestroysItself()
        {
            Assert.True(Logged("[TapDB] onStart(") && Logged("UnityBridge.SetEnvironment()") && Logged("gwadsdkunitybridge.UnityBridge.initialize()"));
            Assert.True(Logged("UnityBridge.InitPlugin()"));
            new GameObject("Copy");
            // Adding a second start-up component is expected to destroy its own object. The first
            // one stays, and its set-up calls are not repeated.
            Run("add Copy WelletecRec");
            Assert.Null(Find("Copy"));
            Assert.NotNull(Find("WelletecRec"));
            Assert.Equal(1, Count("UnityBridge.SetEnvironment()"));
        }

        [Fact]
        public void StartUpNoticesTheSecondRefocusOnce()
        {
            // The first return after a pause is not reported. Over the next two returns, exactly
            // one report appears.
            Run("pause true", "focus true");
            Assert.Equal(0, Count("OnGameRefocused"));
            Run("pause true", "focus true", "pause true", "focus true");
            Assert.Equal(1, Count("OnGameRefocused"));
        }

        [Theory]
        [InlineData(true, 3, false, 4)]
        [InlineData(true, 4, true, 5)]
        [InlineData(true, 7, false, 8)]
        [InlineData(true, 100, false, 100)]
        [InlineData(false, 4, false, 4)]
        public void LaunchCounterPromptsRatingOnLaunchesFiveToSevenAndCaps(bool online, int before, bool prompt, int after)
        {
            // Cases: online, the counter goes from 3 to 4 with no prompt, from 4 to 5 with a
            // prompt, and from 7 to 8 with none, and it stays at 100. Offline it stays at 4, there
            // is no prompt, and the ad config file is not read.
            EngineHost.Reachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            XPlayerPrefs.SetInt("APPSTART_TIMES", before);
            Restart();
            Assert.Equal(prompt, Logged("Show RateApp"));
            Assert.Equal(online, Logged("ReadTextFileFromAssets(\"welletec_game_ad.json\")"));
            Assert.Equal(after, XPlayerPrefs.GetInt("APPSTART_TIMES", 0));
        }

        [Theory]
        [InlineData("gem", "9000", "[Store] paid gem,9000,o1")]
        [InlineData("key", "9000", "[Store] paid key,9000,o1")]
        [InlineData("gem", "6001", "[Store] failed gem,6001,o1")]
        public void PurchasePaysOnlyOnTheSuccessAnswer(string product, string code, string expected)
        {
            // The network check is answered true, and the wait lets the purchase reach the bridge.
            // No outcome may exist until the callback with product, code and order id arrives, and
            // then exactly one: 9000 pays and 6001 fails.
            Run("answer GetNetworkAndIMEI true", "send BGLayer Buy " + product.Split(',')[0], "wait 1");
            Assert.True(Logged("PurchaseItem(\"" + product.Split(',')[0]));
            Assert.False(Logged("[Store] paid") || Logged("[Store] failed"));
            Deliver("OnProcessPurchaseCallback", product + "," + code + ",o1");
            Assert.True(Logged(expected));
            Assert.Equal(1, Count("[Store] paid") + Count("[Store] failed"));
        }

        [Fact]
        public void WithoutTheNetworkCheckNothingIsBoughtOrPaid()
        {
            // With no answer to the network check, the store fails at once and the bridge is never
            // called. A later success callback then pays nothing.
            Run("send BGLayer Buy gem", "wait 1");
            Assert.True(Logged("[Store] failed Network Error"));
            Assert.False(Logged("PurchaseItem"));
            Deliver("OnProcessPurchaseCallback", "gem,9000,o1");
            Assert.False(Logged("[Store] paid"));
        }

        [Theory]
        [InlineData("gem")]
        public void CallbackWithTooFewFieldsFails(string callback)
        {
            Run("answer GetNetworkAndIMEI true", "send BGLayer Buy gem", "wait 1");
            // A callback with one field, instead of product, code and order id, fails with the raw
            // text as its message.
            Deliver("OnProcessPurchaseCallback", callback);
            Assert.True(Logged("[Store] failed " + callback));
        }

        [Fact]
        public void UnknownProductFailsBeforeTheBridge()
        {
            Run("answer GetNetworkAndIMEI true", "send BGLayer Buy ruby", "wait 1");
            Assert.True(Logged("product_id: [ruby] not exist"));
            // Calls the payment manager directly. The unknown product fails with its not-available
            // message, again without a bridge call.
            GameworkPaymentMgr.Instance.BuyProduct(new GameStorePurchaserOptions { product = "ruby", failDelegate = m => Debug.Log("[Store] failed " + m.GetMsg()) });
            Run("wait 1");
            Assert.True(Logged("[Store] failed Item not avaliable."));
            Assert.False(Logged("PurchaseItem"));
        }

        [Fact]
        public void SecondPurchaseWhilePendingReachesNotTheBridge()
        {
            // The second Buy while gem is pending must not reach the bridge. After gem's callback
            // arrives, buying key reaches the bridge again.
            Run("answer GetNetworkAndIMEI true", "send BGLayer Buy gem", "wait 1", "send BGLayer Buy key", "wait 1");
            Assert.Equal(1, Count("PurchaseItem("));
            Deliver("OnProcessPurchaseCallback", "gem,9000,o1");
            Assert.Equal(0, Count("[Store] paid"));
            Run("send BGLayer Buy key", "wait 1");
            Assert.Equal(2, Count("PurchaseItem("));
        }

        [Fact]
        public void RestoreGivesTheKeysThatAreTrue()
        {
            EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Run("send BGLayer Restore");
            Assert.True(Logged("RestorePurchase()"));
            // Only keys whose value is the string true are restored, in their order: key and old,
            // while gem is skipped.
            Deliver("OnRestoreCallback", "{\"key\":\"true\",\"gem\":\"false\",\"old\":\"true\"}");
            Assert.True(Logged("[Store] restored key,old"));
            Assert.True(Logged("SaveInventory()"));
        }

        [Fact]
        public void PriceTableFillsPricesWithCurrencyTags()
        {
            Run("send BGLayer Prices");
            Assert.True(Logged("GetPriceTable()"));
            // Lower-case jpy still gives the ￥ tag, and USD gives $.
            Deliver("OnPriceGetCallback", "{\"gem\":{\"ProductID\":\"gem\",\"Price\":\"6.00\",\"CurrencyType\":\"jpy\"},\"key\":{\"ProductID\":\"key\",\"Price\":\"0.99\",\"CurrencyType\":\"USD\"}}");
            Assert.True(Logged("[Store] prices gem=￥6.00 key=$0.99"));
        }

        [Fact]
        public void PurchaseRecordsGoOnTheBus()
        {
            // Worked example: the price table stores gem at 2.35 JPY. The request callback's 5.00
            // is not used. Instead the tracker gets 235, the table price in hundredths, with the
            // table's currency.
            Deliver("OnPriceGetCallback", "{\"gem\":{\"ProductID\":\"gem\",\"Price\":\"2.35\",\"CurrencyType\":\"JPY\"}}");
            Deliver("OnRequestPurchaseCallback", "o1,gem,5.00,alipay");
            Assert.True(Logged("[TapDB] onChargeRequest(o1, gem, 235, JPY, 1, alipay)"));
            Run("answer GetNetworkAndIMEI true", "send BGLayer Buy gem", "wait 1");
            Deliver("OnProcessPurchaseCallback", "gem,9000,o1");
            Assert.True(Logged("[TapDB] onChargeSuccess(o1)"));
            // Order o2 was never requested, and its success callback produces no tracker event.
            Deliver("OnProcessPurchaseCallback", "key,9000,o2");
            Assert.False(Logged("onChargeSuccess(o2)"));
        }

        [Fact]
        public void PCStubPaysOnlyThroughItsDialog()
        {
            bool initialized = false;
            // The PC stub's Init is expected to call its callback at once. A purchase then waits
            // for the dialog: OK pays and removes the dialog, Cancel fails, and an unknown product
            // fails without any dialog.
            GameworkPaymentPCStubMgr.Instance.Init(() => initialized = true);
            Assert.True(initialized);
            Run("send BGLayer BuyOnPC gem");
            Assert.False(Logged("[Store] paid"));
            Run("send DialogPanel/ButtonOK OnPointerClick");
            Assert.True(Logged("[Store] paid"));
            Assert.Null(Find("DialogPanel"));
            Run("send BGLayer BuyOnPC key", "send DialogPanel/ButtonCancel OnPointerClick");
            Assert.True(Logged("[Store] failed"));
            Run("send BGLayer BuyOnPC ruby");
            Assert.Equal(2, Count("[Store] failed"));
        }
    }
}
