using System;

namespace BestHTTP.Extensions
{
    /// <summary>
    ///     Basic interface for heartbeat manager.
    /// </summary>
    public interface IHeartbeat
    {
        /// <summary>
        ///     Called by the HTTPManager when the IHearthbeat implementor should update itself.
        /// </summary>
        void OnHeartbeatUpdate(TimeSpan dif);
    }
}
