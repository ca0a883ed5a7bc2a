/*
 * Holds the result of one integrity check, with a required name and result count and an optional
 * entity label. Both ids are nullable, so an entry may have neither an organization nor a network.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
    [DataContract]
    public sealed class CorruptedReferenceIntegrityInfo
    {
        [DataMember]
        public Guid? OrganizationId { get; set; }

        [DataMember]
        public Guid? NetworkId { get; set; }

        [DataMember(IsRequired = false)]
        public string Entity { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public int ResultCount { get; set; }
    }
}
