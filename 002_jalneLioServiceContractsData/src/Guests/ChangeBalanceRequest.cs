/*
 * Asks for a balance change of Sum for one login entry in one organization, with an optional more
 * specific login info id and a comment. It is serialized only as a data contract, with no protobuf
 * tags.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.Guests
{
    [DataContract]
    public sealed class ChangeBalanceRequest
    {
        [DataMember(IsRequired = true)]
        public Guid LoginEntryId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid OrganizationId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Sum { get; set; }

        /// <summary>
        /// Nullable and not required, so the request may leave it out.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid? SpecificLoginInfoId { get; set; }

        [DataMember(IsRequired = false)]
        public string Comment { get; set; }
    }
}
