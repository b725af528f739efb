using System;
using BestHTTP.Extensions;
using BestHTTP.WebSocket.Extensions;
using BestHTTP.WebSocket.Frames;

namespace BestHTTP.WebSocket
{
    /// <summary>
    /// Explicit values keep each state's number fixed even if members are reordered.
    /// </summary>
    public enum WebSocketStates : byte
    {
        /// <summary>
        ///     Connecting to the server.
        /// </summary>
        Connecting = 0,

        /// <summary>
        ///     Connection to the server works.
        /// </summary>
        Open = 1,

        /// <summary>
        ///     Server is closing the connection.
        /// </summary>
        Closing = 2,

        /// <summary>
        ///     The connection is closed.
        /// </summary>
        Closed = 3,

        /// <summary>
        ///     Unsuccessful connection.
        /// </summary>
        Unknown = 4
    }

    public delegate void OnWebSocketIncompleteFrameDelegate(WebSocket webSocket, WebSocketFrameReader frame);

    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);

    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);

    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);

    /// <summary>
    /// code is the WebSocket close status as an unsigned 16-bit value, matching its two-byte field
    /// in the close frame.
    /// </summary>
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);

    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);
}
