// Stand-in for the BestHTTP types that the fragments in src/BestHTTP only name: bare declarations,
// as nothing in the game uses WebSocket, Server-Sent Events, Socket.IO or SignalR.
namespace BestHTTP
{
    public class ConnectionBase { }
}

namespace BestHTTP.Futures
{
    public interface IFuture<T> { }
}

namespace BestHTTP.WebSocket
{
    public class WebSocket { }

    public class WebSocketResponse { }
}

namespace BestHTTP.WebSocket.Frames
{
    public class WebSocketFrame { }

    public class WebSocketFrameReader { }
}

namespace BestHTTP.ServerSentEvents
{
    public class EventSource { }

    public class Message { }
}

namespace BestHTTP.SocketIO
{
    public class Socket { }

    public class Packet { }
}

namespace BestHTTP.SignalR
{
    public class Connection { }
}

namespace BestHTTP.SignalR.Hubs
{
    public class Hub { }
}

namespace BestHTTP.SignalR.Messages
{
    public class ClientMessage { }

    public class MethodCallMessage { }

    public class ResultMessage { }

    public class FailureMessage { }

    public class ProgressMessage { }
}

namespace BestHTTP.SignalR.Transports
{
    public class TransportBase { }
}

namespace BestHTTP.SignalR.Authentication
{
    public interface IAuthenticationProvider { }
}

namespace BestHTTP.SignalRCore
{
    public interface IAuthenticationProvider { }
}

namespace BestHTTP.SignalRCore.Messages
{
    public enum MessageTypes { }
}
