namespace BestHTTP.Forms
{
    /// <summary>
    ///     Defines how a HTTPRequest's Form should use select the encoding method.
    /// </summary>
    public enum HTTPFormUsage
    {
        /// <summary>
        ///     Will try to detect if the form is contains only string/value (urlencoded), or has binary data (multipart).
        /// </summary>
        Automatic,

        /// <summary>
        ///     It will try to send whole request as UrlEncoded.
        /// </summary>
        UrlEncoded,

        /// <summary>
        ///     The request will be in binary (multipart/form-data) format.
        /// </summary>
        Multipart,

        /// <summary>
        ///     All the data will be serialized to json string.
        /// </summary>
        RawJSon,

        /// <summary>
        /// Automatic is the zero value and so the default of an unset HTTPFormUsage field; Unity,
        /// added last, takes value 4.
        /// </summary>
        Unity
    }
}
