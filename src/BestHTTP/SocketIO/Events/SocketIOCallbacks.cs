/*
 * Two Socket.IO callback signatures, for events and for acknowledgements, each taking a socket, a
 * packet and arguments.
 */
namespace BestHTTP.SocketIO.Events
{
    public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);

    public delegate void SocketIOAckCallback(Socket socket, Packet packet, params object[] args);
}
