namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Explicit values start at 1950, so no flavor equals the default zero.
    /// </summary>
    internal enum ZlibStreamFlavor
    {
        // These values are for Zlib.ZlibStream.FlavoredWrite, to specify its behavior.
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }
}
