namespace BestHTTP.SignalR
{
    /// <summary>
    ///     Type of the requests.
    /// </summary>
    public enum RequestTypes
    {
        /// <summary>
        /// Passed to OnPrepareRequestDelegate so a handler can tell which request it is adjusting.
        /// </summary>
        Negotiate,
        Connect,
        Start,
        Poll,
        Send,
        Reconnect,
        Abort,
        Ping
    }
}
