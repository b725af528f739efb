using System;

namespace BestHTTP.SignalRCore
{
    /// <summary>
    ///     Different types of  internal, built-in transports.
    /// </summary>
    public enum TransportTypes
    {
        /// <summary>
        ///     Web Socket transport.
        /// </summary>
        WebSocket
    }

    /// <summary>
    ///     Possible states of a transport.
    /// </summary>
    public enum TransportStates
    {
        /// <summary>
        ///     Initial state of a transport, until the StartConnect function called
        /// </summary>
        Initial,

        /// <summary>
        ///     The transport is trying to establish it's connection with the server
        /// </summary>
        Connecting,

        /// <summary>
        ///     The transport is connected. Last message sent and received in the last KeepAliveInterval.
        /// </summary>
        Connected,

        /// <summary>
        ///     The transport is closing.
        /// </summary>
        Closing,

        /// <summary>
        ///     Something goes wrong with the transport.
        /// </summary>
        Failed,

        /// <summary>
        ///     The transport is closed.
        /// </summary>
        Closed
    }

    /// <summary>
    ///     Imlemented transfer encodings for sending bytes on the network.
    /// </summary>
    public enum TransferModes
    {
        /// <summary>
        /// Binary is the zero value and so the default of an unset TransferModes field. WebSocket,
        /// the only TransportTypes member, is likewise that enum's default.
        /// </summary>
        Binary,
        /// <summary>
        /// Send always takes bytes, even in Text mode, so text must be encoded to bytes before
        /// sending.
        /// </summary>
        Text
    }

    /// <summary>
    ///     Interface for all kind of transports.
    /// </summary>
    public interface ITransport
    {
        /// <summary>
        ///     Transfer mode of this transport.
        /// </summary>
        TransferModes TransferMode { get; }

        /// <summary>
        ///     Type of the transport.
        /// </summary>
        TransportTypes TransportType { get; }

        /// <summary>
        ///     State of the transport.
        /// </summary>
        TransportStates State { get; }

        /// <summary>
        ///     Non empty if there was an error while we established anegotiation with the server.
        /// </summary>
        string ErrorReason { get; }

        /// <summary>
        ///     Event when the transport's state changed.
        /// </summary>
        event Action<TransportStates, TransportStates> OnStateChanged;

        /// <summary>
        ///     Start connecting with the server.
        /// </summary>
        void StartConnect();

        /// <summary>
        ///     Start closing the transport.
        /// </summary>
        void StartClose();

        /// <summary>
        ///     Send a message to the server.
        /// </summary>
        void Send(byte[] msg);
    }
}
