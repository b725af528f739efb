using System;
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// Ids are UInt64, the same type as IHubMessage.InvocationId, which links an outgoing
    /// ClientMessage to its reply.
    /// </summary>
    public interface IHub
    {
        /// <summary>
        ///     Calls the Connection property's Call function with this object.
        /// </summary>
        bool Call(ClientMessage msg);

        /// <summary>
        ///     Connection the hub is part of.
        /// </summary>
        Connection Connection { get; set; }

        /// <summary>
        ///     Called by the Connection class when a message arrived with the hub's name.
        /// </summary>
        void OnMessage(IServerMessage msg);

        /// <summary>
        ///     Sets that we received a message with the id. We send our messages with an id to track its progression and state.
        /// </summary>
        void OnMethod(MethodCallMessage msg);

        /// <summary>
        ///     This will return true if we sent a message with the id.
        /// </summary>
        bool HasSentMessageId(UInt64 id);

        /// <summary>
        ///     Called by the connection when it's closing.
        /// </summary>
        void Close();
    }

    /// <summary>
    ///     This delegate type is used by Connection's OnMethodCallback event.
    /// </summary>
    public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);

    /// <summary>
    /// This delegate gets the raw MethodCallMessage, while OnMethodCallDelegate above gets the
    /// method name and arguments already split out.
    /// </summary>
    public delegate void OnMethodCallCallbackDelegate(Hub hub, MethodCallMessage methodCall);

    /// <summary>
    /// Result, failure and progress callbacks all carry the originating ClientMessage, so a handler
    /// can match each reply to its call.
    /// </summary>
    public delegate void OnMethodResultDelegate(Hub hub, ClientMessage originalMessage, ResultMessage result);

    public delegate void OnMethodFailedDelegate(Hub hub, ClientMessage originalMessage, FailureMessage error);

    public delegate void OnMethodProgressDelegate(Hub hub, ClientMessage originialMessage, ProgressMessage progress);
}
