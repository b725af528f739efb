namespace BestHTTP.SignalR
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
        ///     Negotiation with the server to determine the url, and the transport type.
        /// </summary>
        Negotiating,

        /// <summary>
        ///     Connecting with the server. In this state the transports will connect.
        /// </summary>
        Connecting,

        /// <summary>
        ///     Client connected to the server.
        /// </summary>
        Connected,

        /// <summary>
        ///     Client disconnected abnormally from the server. A reconnect attempt will be made.
        /// </summary>
        Reconnecting,

        /// <summary>
        ///     Connection closed gracefuly.
        /// </summary>
        Closed
    }

    /// <summary>
    ///     Signature for the OnStateChanged event.
    /// </summary>
    public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);

    /// <summary>
    ///     Signature for the OnError event.
    /// </summary>
    public delegate void OnErrorDelegate(Connection connection, string error);

    /// <summary>
    ///     Signature for the OnConnected event.
    /// </summary>
    public delegate void OnConnectedDelegate(Connection connection);

    /// <summary>
    ///     Signature for the OnClosed event.
    /// </summary>
    public delegate void OnClosedDelegate(Connection connection);

    /// <summary>
    ///     Signature for the OnNonHubMessage event.
    /// </summary>
    public delegate void OnNonHubMessageDelegate(Connection connection, object data);

    /// <summary>
    ///     Signature for the OnPrepareRequest event.
    /// </summary>
    public delegate void OnPrepareRequestDelegate(Connection connection, HTTPRequest req, RequestTypes type);
}
