namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    ///     This enum specifies the possible flush actions.
    /// </summary>
    public enum FlushType
    {
        /// <summary>
        /// Values 0 to 4 follow zlib's flush levels in this order, None being zero and Finish last.
        /// </summary>
        None,

        Partial,

        Sync,

        Full,

        Finish
    }
}
