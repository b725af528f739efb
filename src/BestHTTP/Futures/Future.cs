using System;

namespace BestHTTP.Futures
{
    /// <summary>
    ///     Enum representation of the future state machine
    /// </summary>
    public enum FutureState
    {
        /// <summary>
        ///     Future has been created and there has been no attempt by the Caller to create its value yet.
        ///     The future's Value property will return a default instance of T when in this state.
        /// </summary>
        Pending,

        /// <summary>
        ///     The caller has called EnsureStarted() which will start calculating the future's value. At this
        ///     point the future's Value property is safe to block on.
        /// </summary>
        Processing,

        /// <summary>
        ///     The future has a completed result which is stored in value, and no error is set.
        /// </summary>
        Success,

        /// <summary>
        ///     The future has no valid result, and an error is set.
        /// </summary>
        Error
    }

    /// <summary>
    /// FutureCallback gets the future itself, while FutureErrorCallback and FutureValueCallback get
    /// only the exception or the value.
    /// </summary>
    public delegate void FutureCallback<T>(IFuture<T> future);

    public delegate void FutureErrorCallback(Exception error);

    public delegate void FutureValueCallback<T>(T value);
}
