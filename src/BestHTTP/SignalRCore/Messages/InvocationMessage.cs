/*
 * Mutable struct holding one invocation: its message type, id, nonblocking flag, target and
 * argument array.
 */
namespace BestHTTP.SignalRCore.Messages
{
    public struct InvocationMessage
    {
        public MessageTypes type;
        public string invocationId;
        public bool nonblocking;
        public string target;
        public object[] arguments;
    }
}
