/*
 * Holds a sealed subset of the organization fields: ids, name, legal entity, company, currency,
 * time zone, culture and transition status. It serializes with both DataContractSerializer and
 * protobuf-net, and every member is optional.
 */
namespace jalneLio.Service.Contracts.Data {

    using System;
    using System.Runtime.Serialization;
    using Brarovo.Data;
    using jalneLio.Common.Enums;

    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class OrganizationForUiCache
    {
        /// <summary>
        /// These tags are numbered 1–10 on their own and do not match Organization's tags. For
        /// example, tag 2 is ExternalId there but CrmId here, so a payload written for one type
        /// must not be read as the other.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string CrmId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public string Name { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(4)]
        public Guid LegalEntityId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(5)]
        public string CurrencyIsoName { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(6)]
        public short CompanyId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(7)]
        public string ExternalId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(8)]
        public string TimeZoneId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(9)]
        public TransitionStatus TransitionStatus { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(10)]
        public string CultureName { get; set; }
    }
}
