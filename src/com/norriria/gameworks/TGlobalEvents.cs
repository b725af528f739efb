namespace com.norriria.gameworks
{
    /// <summary>
    /// The framework's global events, sent on GameEventMgr.
    /// </summary>
    public enum TGlobalEvents
    {
        // App went to the background / came back (GWAppState)
        APP_ISBACKGROUND,
        APP_ISFOCUS,

        // Game paused / live again (SoundPauseComponents)
        PAUSE_GAME,
        LIVE_GAME,

        // Purchase records (payment managers), args as in GameworksTrackerTemplate
        RECORD_PURCHASE_REQUEST,
        RECORD_PURCHASE_PURCHASE_SUCCESS,
        RECORD_PURCHASE_PURCHASE_FAIL,
        RECORD_PURCHASE_PURCHASE_SUCCESSONLY,
    }
}
