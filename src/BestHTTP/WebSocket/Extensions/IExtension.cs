namespace BestHTTP.WebSocket.Extensions
{
    using BestHTTP.WebSocket.Frames;

    /// <summary>
    ///     RFC 7692 : https://tools.ietf.org/html/rfc7692
    /// </summary>
    public interface IExtension
    {
        /// <summary>
        ///     Called to add extension(s) to the request.
        /// </summary>
        void AddNegotiation(HTTPRequest request);

        /// <summary>
        ///     Called by the WebSocket class to process extension header(s).
        /// </summary>
        bool ParseNegotiation(WebSocketResponse resp);

        /// <summary>
        ///     Called by the WebSocket instance to encode a frame.
        /// </summary>
        byte GetFrameHeader(WebSocketFrame writer, byte inFlag);

        /// <summary>
        ///     Called by the WebSocket instance to encode a frame.
        /// </summary>
        byte[] Encode(WebSocketFrame writer);

        /// <summary>
        ///     Called by the WebSocket instance to decode an incoming frame.
        /// </summary>
        byte[] Decode(byte header, byte[] data);
    }
}
