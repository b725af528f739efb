using System;

namespace BestHTTP.SignalR.Messages
{
    /// <summary>
    /// InvocationId is unsigned 64-bit, so ids never go negative.
    /// </summary>
    public interface IHubMessage
    {
        /// <summary>
        ///     The client sent the same "I" value for every message.
        /// </summary>
        UInt64 InvocationId { get; }
    }
}
