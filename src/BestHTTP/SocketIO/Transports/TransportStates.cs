namespace BestHTTP.SocketIO.Transports
{
    /// <summary>
    ///     States of an ITransport object.
    /// </summary>
    public enum TransportStates
    {
        /// <summary>
        ///     The TransportStates interface is preparing for connection.
        /// </summary>
        Connecting,

        /// <summary>
        ///     The TransportStates is connecting to the server.
        /// </summary>
        Opening,

        /// <summary>
        ///     The TransportStates is open and we can send/receive packets.
        /// </summary>
        Open,

        /// <summary>
        ///     The connection is closed.
        /// </summary>
        Closed,

        /// <summary>
        ///     The connection is paused.
        /// </summary>
        Paused
    }
}
