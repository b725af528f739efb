/*
 * Bit flags that choose which statistics groups a query covers; All sets every bit of the byte.
 */
using System;

namespace BestHTTP.Statistics
{
    [Flags]
    public enum StatisticsQueryFlags : byte
    {
        Connections = 0x01,

        Cache = 0x02,

        Cookies = 0x04,

        All = 0xFF
    }
}
