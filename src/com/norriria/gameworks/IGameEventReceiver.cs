namespace com.norriria.gameworks
{
    /// <summary>
    /// An object that subscribes its handlers to GameEventMgr.
    /// </summary>
    public interface IGameEventReceiver
    {
        void RegisterEvents();
        void UnRegisterEvents();
    }
}
