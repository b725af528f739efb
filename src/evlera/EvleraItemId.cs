namespace evlera
{
    /// <summary>
    /// Item ids the stage scripts compare against. The stage prefabs hold the real ids; these are
    /// distinct ids that no other code uses.
    /// </summary>
    public static class EvleraItemId
    {
        public const int CD_Cassette = 901;
        public const int Horagai = 902;
        public const int Makibishi = 903;
    }
}
