namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    ///     See ZLibException
    /// </summary>
    internal enum BlockState
    {
        /// <summary>
        /// Only FinishDone means the stream accepts nothing more; FinishStarted still needs output
        /// space.
        /// </summary>
        NeedMore, // block not completed, need more input or more output
        BlockDone, // block flush performed
        FinishStarted, // finish started, need only more output at next deflate
        FinishDone // finish done, accept no more input or output
    }
}
