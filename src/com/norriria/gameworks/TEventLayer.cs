namespace com.norriria.gameworks
{
    /// <summary>
    /// Event layers: an event sent on one layer reaches only the handlers of that layer.
    /// </summary>
    public class TEventLayer
    {
        public enum LayerEnum
        {
            KERNEL_EVT,
            AUDIO_EVT,
            GAMEWORKS_INTERNAL,
        }
    }
}
