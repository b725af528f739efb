namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    ///     The method (DEFLATE or INFLATE) to use with registered event handlers.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        ///     Used to specify that the stream should call Deflate on the provided Codec
        /// </summary>
        Compress,

        /// <summary>
        ///     Used to specify that the stream should call Inflate on the provided Codec.
        /// </summary>
        Decompress
    }
}
