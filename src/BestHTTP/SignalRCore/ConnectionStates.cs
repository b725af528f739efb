namespace BestHTTP.SignalRCore
{
    /// <summary>
    ///     Connection states.
    /// </summary>
    public enum ConnectionStates
    {
        /// <summary>
        ///     Initial state.
        /// </summary>
        Initial,

        /// <summary>
        ///     Authentication with the remote server.
        /// </summary>
        Authenticating,

        /// <summary>
        ///     Negotiation with the server to determine the url, and the transport type. Contains a loop, until the transport type
        ///     is set to WebSocket.
        /// </summary>
        Negotiating,

        /// <summary>
        ///     Connected to the server, transport started.
        /// </summary>
        Connected,

        /// <summary>
        ///     Closing the connection, ones Closing() called a close message will be sent tothe server, and will be registered
        ///     that we are waiting for it to acknowledge our request.
        /// </summary>
        CloseInitiated,

        /// <summary>
        ///     Connection closed gracefuly.
        /// </summary>
        Closed
    }
}
