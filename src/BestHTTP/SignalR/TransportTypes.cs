namespace BestHTTP.SignalR
{
    /// <summary>
    ///     Different types of  internal, built-in transports.
    /// </summary>
    public enum TransportTypes
    {
        /// <summary>
        ///     Web Socket transport.
        /// </summary>
        WebSocket,

        /// <summary>
        ///     Server Sent Events transport.
        /// </summary>
        ServerSentEvents,

        /// <summary>
        ///     Long-Pooling transport.
        /// </summary>
        LongPoll
    }
}
