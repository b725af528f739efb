namespace com.norriria.gameworks
{
    /// <summary>
    /// The framework's modules as a whole: start-up and the game pause.
    /// </summary>
    public static class GameworksSystem
    {
        public static void InitAllSystem()
        {
        }

        /// <summary>
        /// Sends PAUSE_GAME (true) or LIVE_GAME (false) on the audio layer.
        /// </summary>
        public static void SetGamePauseActive(bool active)
        {
            Singleton<GameEventMgr>.Instance.Send(active ? TGlobalEvents.PAUSE_GAME : TGlobalEvents.LIVE_GAME, TEventLayer.LayerEnum.AUDIO_EVT);
        }
    }
}
