namespace BestHTTP.SignalR
{
    /// <summary>
    /// Stored as a byte; members rise with the protocol version, so comparisons like &gt;=
    /// Protocol_2_1 follow version order.
    /// </summary>
    public enum ProtocolVersions : byte
    {
        /// <summary>
        ///     The first version.
        /// </summary>
        Protocol_2_0,

        /// <summary>
        ///     Server Side Reconnect, support for WebSockets.
        /// </summary>
        Protocol_2_1,

        /// <summary>
        ///     Since Microsoft.AspNet.SignalR.Core 2.2.0.
        /// </summary>
        Protocol_2_2
    }
}
