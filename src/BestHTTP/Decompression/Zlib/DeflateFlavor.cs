/*
 * Lists three deflate flavors, Store, Fast and Slow, visible only inside this assembly.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}
