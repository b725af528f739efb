namespace BestHTTP.Authentication
{
    /// <summary>
    ///     Type  of the authentications.
    /// </summary>
    public enum AuthenticationTypes
    {
        /// <summary>
        ///     Will be set to this when the type is unknown; the parsing of the authentication header field
        ///     was unsuccessful.
        /// </summary>
        Unknown,

        /// <summary>
        ///     Basic authentication.
        /// </summary>
        Basic,

        /// <summary>
        ///     Digest authentication.
        /// </summary>
        Digest
    }
}
