using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.CommonGrpc.Data
{
    /// <summary>
    /// Identifier message of the gRPC contracts; no member of it is read in this library.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class Uuid
    {
    }
}
