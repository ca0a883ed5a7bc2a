/*
 * Holds a flat, sealed organization summary that combines identity, legal entity, currency,
 * company, network name and status flags. HasLicense appears here but not in Organization. Every
 * member is optional, and the protobuf tags 1–14 are numbered independently of the other
 * organization contracts.
 */
namespace jalneLio.Service.Contracts.Data
{
    using System;
    using System.Runtime.Serialization;
    using jalneLio.Common.Enums;

    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class SimplifiedOrganization
    {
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
        public string ImageUrl { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(5)]
        public Guid LegalEntityId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(6)]
        public string LegalEntityName { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(7)]
        public string CurrencyIsoName { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(8)]
        public short CompanyId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(9)]
        public string NetworkName { get; set; }

        /// <summary>
        /// IsActive, HasLicense and MarkedToDelete default to false when absent, so a missing
        /// element reads the same as an explicit false.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(10)]
        public bool IsActive { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(11)]
        public bool HasLicense { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(12)]
        public bool MarkedToDelete { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(13)]
        public TransitionStatus TransitionStatus { get; set; }

        /// <summary>
        /// UocId is null when the payload omits it, matching the optional UocId in Organization.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(14)]
        public Guid? UocId { get; set; }
    }
}
