/*
 * Pairs an account, which may be null, with its organization bindings, for both DataContract and
 * protobuf.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Accounts
{
    [DataContract]
    [ProtoContract]
    public sealed class DaldeZaAccountAndRightsInfo
    {
        [DataMember]
        [ProtoMember(1)]
        public DaldeZaAccountInfo? Account { get; set; }

        /// <summary>
        /// Initialized to an empty list, so it is non-null unless it is set to null.
        /// </summary>
        [DataMember]
        [ProtoMember(2, IsRequired = true)]
        public IList<OrganizationUserBinding> UserRights { get; set; } = new List<OrganizationUserBinding>();
    }
}
