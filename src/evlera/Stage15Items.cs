namespace evlera
{
    /// <summary>
    /// Stage 15 item ids. The stage prefab holds the real id; this is a distinct id that no other
    /// code uses.
    /// </summary>
    public enum Stage15Items
    {
        MIKAN = 904,
    }
}
