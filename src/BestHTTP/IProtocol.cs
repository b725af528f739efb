using System;

namespace BestHTTP
{
    /// <summary>
    ///     All PlugInProtocols has to implement this interface.
    /// </summary>
    public interface IProtocol
    {
        /// <summary>
        /// A protocol reports closure through IsClosed; HandleEvents takes and returns nothing, so
        /// any work it does must come from the implementor's own state.
        /// </summary>
        bool IsClosed { get; }

        void HandleEvents();
    }

    /// <summary>
    ///     Types of supported network protocols.
    /// </summary>
    public enum SupportedProtocols
    {
        /// <summary>
        ///     The Uri has an unknown scheme.
        /// </summary>
        Unknown,

        /// <summary>
        ///     Non-secure (http or unspecified) HTTP.
        /// </summary>
        HTTP,

        /// <summary>
        ///     A WebSocket connection.
        /// </summary>
        WebSocket,

        /// <summary>
        ///     A ServerSent Event source.
        /// </summary>
        ServerSentEvents
    }
}
