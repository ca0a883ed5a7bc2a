/*
 * Pairs an account, which may be null, with the request id it belongs to. RequestId is a
 * non-nullable Guid, so it defaults to Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Accounts
{
    [DataContract]
    [ProtoContract]
    public sealed class DaldeZaAccountAndRequestId
    {
        [DataMember]
        [ProtoMember(1)]
        public DaldeZaAccountInfo? Account { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid RequestId { get; set; }
    }
}
