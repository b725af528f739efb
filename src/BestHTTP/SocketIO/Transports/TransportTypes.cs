/*
 * The two Socket.IO transport kinds: Polling and WebSocket.
 */
namespace BestHTTP.SocketIO.Transports
{
    public enum TransportTypes
    {
        Polling,
        WebSocket
    }
}
