using System.Collections.Generic;

namespace BestHTTP.SignalR.JsonEncoders
{
    /// <summary>
    /// Distinct from the SocketIO IJsonEncoder, which works on lists; the two are not
    /// interchangeable.
    /// </summary>
    public interface IJsonEncoder
    {
        /// <summary>
        ///     Must encode the object to string, when the return value is null, or empty an InvalidOperationException will be
        ///     thrown.
        /// </summary>
        string Encode(object obj);

        /// <summary>
        ///     Must decode the json string, and return it in a dictionary of objects.
        /// </summary>
        IDictionary<string, object> DecodeMessage(string json);
    }
}
