using System;

namespace BestHTTP.SignalRCore
{
    /// <summary>
    ///     Delegate type for the OnAuthenticationSucceded event.
    /// </summary>
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);

    /// <summary>
    ///     Delegate type for the OnAuthenticationFailed event.
    /// </summary>
    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);
}
