/*
 * Binding outcome with an optional request id (tag 1) and a required IsNewUser flag (tag 2).
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Accounts
{
    [DataContract]
    [ProtoContract]
    public class UserToOrganizationBindingResult
    {
        [DataMember(IsRequired = false)]
        [ProtoMember(1, IsRequired = false)]
        public Guid RequestId { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(2, IsRequired = true)]
        public bool IsNewUser { get; set; }
    }
}
