/*
 * Links one organization id to a permissions value that may combine several DaldeZaPermissions
 * flags, with protobuf tags 1 and 2. The private constructor is for deserializers.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Accounts
{

    [DataContract]
    [ProtoContract]
    public class OrganizationUserBinding
    {
        private OrganizationUserBinding() { }

        /// <summary>
        /// Permissions is a flags value that may combine several DaldeZaPermissions.
        /// </summary>
        public OrganizationUserBinding(Guid organizationId, DaldeZaPermissions permissions)
        {
            Permissions = permissions;
            OrganizationId = organizationId;
        }

        [DataMember(IsRequired = true)]
        [ProtoMember(1, IsRequired = true)]
        public DaldeZaPermissions Permissions { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(2, IsRequired = true)]
        public Guid OrganizationId { get; set; }

        public override string ToString()
        {
            // Prints the permissions through the enum's own ToString, next to the organization id.
            return $"Rights:{Permissions}, OrganizationId:{OrganizationId}";
        }
    }
}
