namespace com.norriria.gameworks
{
    /// <summary>
    /// Standard CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320), as zip and png use.
    /// </summary>
    public static class CRC32
    {
        private static uint[] table;

        public static int GetCrc32(byte[] data)
        {
            if (table == null)
            {
                uint[] t = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint c = i;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                    }
                    t[i] = c;
                }
                table = t;
            }
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return unchecked((int)(crc ^ 0xFFFFFFFF));
        }
    }
}
