namespace com.norriria.gameworks
{
    /// <summary>
    /// The framework's modules as a whole: start-up and the game pause.
    /// </summary>
    public static class GameworksSystem
    {
        private static bool isSubscribed = false;

        /// <summary>
        /// Starts the tracker and hands the payment managers' RECORD_PURCHASE_* events to it.
        /// The events are subscribed once; the tracker is looked up on each event.
        /// </summary>
        public static void InitAllSystem()
        {
            GameworksTrackerMgr.Instance.Init();
            if (isSubscribed)
            {
                return;
            }
            isSubscribed = true;
            GameEventMgr events = Singleton<GameEventMgr>.Instance;
            events.Subscribe(TGlobalEvents.RECORD_PURCHASE_REQUEST, OnRecordPurchaseRequest, TEventLayer.LayerEnum.GAMEWORKS_INTERNAL);
            events.Subscribe(TGlobalEvents.RECORD_PURCHASE_PURCHASE_SUCCESS, OnRecordPurchaseSuccess, TEventLayer.LayerEnum.GAMEWORKS_INTERNAL);
            events.Subscribe(TGlobalEvents.RECORD_PURCHASE_PURCHASE_FAIL, OnRecordPurchaseFail, TEventLayer.LayerEnum.GAMEWORKS_INTERNAL);
            events.Subscribe(TGlobalEvents.RECORD_PURCHASE_PURCHASE_SUCCESSONLY, OnRecordPurchaseSuccessOnly, TEventLayer.LayerEnum.GAMEWORKS_INTERNAL);
        }

        /// <summary>
        /// Sends PAUSE_GAME (true) or LIVE_GAME (false) on the audio layer.
        /// </summary>
        public static void SetGamePauseActive(bool active)
        {
            Singleton<GameEventMgr>.Instance.Send(active ? TGlobalEvents.PAUSE_GAME : TGlobalEvents.LIVE_GAME, TEventLayer.LayerEnum.AUDIO_EVT);
        }

        // Arguments as GameworkPaymentAndroidMgr sends them: orderId, productId[, price, currencyType, paymentMethod].
        static void OnRecordPurchaseRequest(int key, params object[] p)
        {
            GameworksTrackerMgr.Instance.GetPlugin().OnRecordPurchaseRequest((string)p[0], (string)p[1], (float)p[2], (string)p[3], (string)p[4]);
        }

        static void OnRecordPurchaseSuccess(int key, params object[] p)
        {
            GameworksTrackerMgr.Instance.GetPlugin().OnRecordPurchaseSuccess((string)p[0], (string)p[1]);
        }

        static void OnRecordPurchaseFail(int key, params object[] p)
        {
            GameworksTrackerMgr.Instance.GetPlugin().OnRecordPurchaseFail((string)p[0], (string)p[1]);
        }

        static void OnRecordPurchaseSuccessOnly(int key, params object[] p)
        {
            GameworksTrackerMgr.Instance.GetPlugin().OnRecordPurchaseSuccessOnly((string)p[0], (string)p[1], (float)p[2], (string)p[3], (string)p[4]);
        }
    }
}
