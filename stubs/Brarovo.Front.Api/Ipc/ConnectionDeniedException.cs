// Stand-in for the Front plugin API hosting contract: the Front's refusal of a plugin connection.
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.Ipc
{
    [Serializable]
    public sealed class ConnectionDeniedException : Exception
    {
        public ConnectionDeniedException(string message) : base(message)
        {
        }

        private ConnectionDeniedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
