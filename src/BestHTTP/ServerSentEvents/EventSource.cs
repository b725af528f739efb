namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    ///     Possible states of the EventSource.
    /// </summary>
    public enum States
    {
        /// <summary>
        ///     The connection has not yet been established, or it was closed and the user agent is reconnecting.
        /// </summary>
        Initial,

        /// <summary>
        ///     The user agent is trying to open the connection.
        /// </summary>
        Connecting,

        /// <summary>
        ///     The connection is open, and events fired will be dispatched as they arrive.
        /// </summary>
        Open,

        /// <summary>
        ///     A problem has been detected with the connection, and RetryWithDelay will be called.
        /// </summary>
        Retrying,

        /// <summary>
        ///     We are trying to close the connection gracefuly.
        /// </summary>
        Closing,

        /// <summary>
        ///     The connection has been closed and the user agent will not reconnect.
        /// </summary>
        Closed
    }

    /// <summary>
    ///     Signature of all state changed callbacks.
    /// </summary>
    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);

    /// <summary>
    ///     General event callback signature.
    /// </summary>
    public delegate void OnGeneralEventDelegate(EventSource eventSource);

    /// <summary>
    ///     Signature of callbacks of events received from the server.
    /// </summary>
    public delegate void OnEventDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Unlike the other callbacks here this one returns a bool, so with several subscribers only
    /// the last handler's result reaches the caller.
    /// </summary>
    public delegate bool OnRetryDelegate(EventSource eventSource);

    /// <summary>
    /// The error is plain text; no exception object is passed, so no stack trace is available to
    /// the handler.
    /// </summary>
    public delegate void OnErrorDelegate(EventSource eventSource, string error);

    /// <summary>
    ///     Signature of the callback for unnamed (without event field) events. It will be called only if there's no event
    ///     defined to the message.
    /// </summary>
    public delegate void OnMessageDelegate(EventSource eventSource, Message message);
}
