namespace BestHTTP.SocketIO
{
    /// <summary>
    ///     List of available local error codes.
    /// </summary>
    public enum SocketIOErrors
    {
        /// <summary>
        ///     Couldn't process the response which have an unknown transport.
        /// </summary>
        UnknownTransport,

        /// <summary>
        ///     Reconnect failed because the sid is unknown by the server. It will be sent with a handshake packet.
        /// </summary>
        UnknownSid,

        /// <summary>
        ///     Bad handshake method.
        /// </summary>
        BadHandshakeMethod,

        /// <summary>
        ///     Some unexpected parameter in the request.
        /// </summary>
        BadRequest,

        /// <summary>
        ///     Some unexpected internal error on the server.
        /// </summary>
        Internal,

        /// <summary>
        ///     An exception was thrown while the plugin processed events on the event engine.
        /// </summary>
        User,

        /// <summary>
        ///     It's totally free to the user. A custom, user defined error occurred.
        /// </summary>
        Custom
    }
}
