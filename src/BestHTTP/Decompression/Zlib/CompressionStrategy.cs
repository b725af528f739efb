namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    ///     This enum is used to specify the algorithm used to compress data.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        ///     The default strategy is probably the best for normal data.
        /// </summary>
        Default,

        /// <summary>
        ///     The Filtered strategy is intended to be used for data produced by a filter (or predictor).
        ///     The Filtered strategy enables streams to adapt between the Default strategy and Huffman strategy.
        /// </summary>
        Filtered,

        /// <summary>
        ///     The HuffmanOnly strategy will force Huffman encoding (no string match).
        /// </summary>
        HuffmanOnly
    }
}
