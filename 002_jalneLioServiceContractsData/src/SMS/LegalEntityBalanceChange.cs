/*
 * Carries one change to a legal entity's SMS balance. Every field is required for both
 * DataContract and protobuf-net serialization.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.SMS
{
    [DataContract]
    [ProtoContract]
    public sealed class LegalEntityBalanceChange
    {
        /// <summary>
        /// protobuf-net identifies each field by its ProtoMember number, so renumbering breaks
        /// compatibility with existing peers.
        /// </summary>
        [DataMember(IsRequired = true)]
        [ProtoMember(1, IsRequired = true)]
        public Guid LegalEntityId { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(2, IsRequired = true)]
        public int BalanceChange { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(3, IsRequired = true)]
        public string Comment { get; set; }
    }
}
