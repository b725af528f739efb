/*
 * Contract for server messages: a MessageTypes tag plus a Parse step that takes untyped data.
 */
namespace BestHTTP.SignalR.Messages
{
    public interface IServerMessage
    {
        MessageTypes Type { get; }
        void Parse(object data);
    }
}
