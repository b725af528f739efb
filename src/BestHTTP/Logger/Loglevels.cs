namespace BestHTTP.Logger
{
    /// <summary>
    ///     Verbosity settings.
    /// </summary>
    public enum Loglevels : byte
    {
        /// <summary>
        ///     When enabled everything will be sent to the logging sub-system.
        /// </summary>
        All = 0,

        /// <summary>
        ///     The most common loglevel, the main informations can be found in this.
        /// </summary>
        Information,

        /// <summary>
        ///     Warnings are logged with this setting.
        /// </summary>
        Warning,

        /// <summary>
        ///     Only Error and Exception logs will be sent to the logger system.
        /// </summary>
        Error,

        /// <summary>
        ///     When enabled only exceptions will be logged.
        /// </summary>
        Exception,

        /// <summary>
        ///     When enabled no logs sent to the logging sub-system.
        /// </summary>
        None
    }
}
