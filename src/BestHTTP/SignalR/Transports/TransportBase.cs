using System;
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Transports
{
    /// <summary>
    ///     Possible states of a transport.
    /// </summary>
    public enum TransportStates
    {
        /// <summary>
        ///     Initial state of a transport, until the Start function called
        /// </summary>
        Initial,

        /// <summary>
        ///     The transport is trying to establish it's connection with the server
        /// </summary>
        Connecting,

        /// <summary>
        ///     The transport connected to the server, and there is an open data pipe between Unity and the server
        /// </summary>
        Connected,

        /// <summary>
        ///     The network goes down, the transport keeps up resending messages from the incoming queue
        /// </summary>
        Reconnecting,

        /// <summary>
        ///     The transport is closing, no more message sent or received
        /// </summary>
        Closing,

        /// <summary>
        ///     The transport is closed.
        /// </summary>
        Closed
    }

    /// <summary>
    ///     Delegate type for the Transport's OnStateChge event
    /// </summary>
    public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState,
        TransportStates newState);
}
