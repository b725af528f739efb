namespace BestHTTP.SignalR
{
    /// <summary>
    ///     Different types of a message.
    /// </summary>
    public enum MessageTypes
    {
        /// <summary>
        ///     Its a keep-alive message (it's an empty JSON object).
        /// </summary>
        KeepAlive,

        /// <summary>
        ///     Default message. It contains arguments for the target method.
        /// </summary>
        Data,

        /// <summary>
        ///     Contains multiple argument array.
        /// </summary>
        Multiple,

        /// <summary>
        ///     Result can be received for hub methods which return some value.
        /// </summary>
        Result,

        /// <summary>
        ///     Received when the server thrown an exception when invoking a method.
        /// </summary>
        Failure,

        /// <summary>
        ///     When the client calls a hub method.
        /// </summary>
        MethodCall,

        /// <summary>
        ///     Server can send progress of a method only missing the state object.
        /// </summary>
        Progress
    }
}
