using System.Collections.Generic;

namespace BestHTTP.SocketIO.JsonEncoders
{
    /// <summary>
    /// Works on lists, unlike the SignalR encoder's dictionary-based decoding.
    /// </summary>
    public interface IJsonEncoder
    {
        /// <summary>
        ///     Encode object into a json string.
        /// </summary>
        string Encode(List<object> obj);

        /// <summary>
        ///     Decode a json string into a list of objects.
        /// </summary>
        List<object> Decode(string json);
    }
}
