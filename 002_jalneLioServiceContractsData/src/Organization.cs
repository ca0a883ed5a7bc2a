/*
 * Carries an organization's full record as a data contract that both WCF's DataContractSerializer
 * and protobuf-net can serialize. Each stored property has a DataMember and a ProtoMember, and the
 * protobuf tags run from 1 to 58 in declaration order. In protobuf the tag, not the property name,
 * identifies a field on the wire. Changing or reusing a tag therefore makes existing payloads land
 * in the wrong member or be dropped, and a new member needs the next unused tag.
 * IsPatternOrganization is the only computed property. It is derived on each read from two
 * serialized ids and is itself never serialized.
 */
namespace jalneLio.Service.Contracts.Data
{
    using System;
    using System.Runtime.Serialization;
    using Brarovo.Data;
    using Brarovo.Contracts.Synchronization.Data;
    using jalneLio.Common.Enums;
    using jalneLio.Service.Contracts.Data.Settings;

    using OrganizationType = jalneLio.Common.Enums.OrganizationType;

#pragma warning disable 612, 618

    [DataContract]
    [ProtoBuf.ProtoContract]
    public class Organization : ICachedOrganization {

        /// <summary>
        /// With IsRequired set, DataContractSerializer throws a SerializationException when the
        /// element is missing on read, and it writes the element even when it holds a default value
        /// such as Guid.Empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public string ExternalId { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(3, IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(4, IsRequired = true)]
        public string EnglishName { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(5, IsRequired = true)]
        public string FullName { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(6, IsRequired = true)]
        public string Address { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(7, IsRequired = true)]
        public string Phone { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(8, IsRequired = true)]
        public string Email { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(9, IsRequired = true)]
        public string Website { get; set; }

        /// <summary>
        /// IsRequired = false makes the image URLs optional, so a payload without them deserializes
        /// with these properties left null.
        /// </summary>
        [DataMember(IsRequired = false)]
        [ProtoBuf.ProtoMember(10, IsRequired = false)]
        public string ImageUrl { get; set; }

        [DataMember(IsRequired = false)]
        [ProtoBuf.ProtoMember(11, IsRequired = false)]
        public string SmallImageUrl { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(12, IsRequired = true)]
        public Guid LegalEntityId { get; set; }

        [DataMember(IsRequired = false)]
        [ProtoBuf.ProtoMember(13, IsRequired = false)]
        public string AdministratorName { get; set; }

        [DataMember(IsRequired = false)]
        [ProtoBuf.ProtoMember(14, IsRequired = false)]
        public string AdministratorEmail { get; set; }

        [DataMember(IsRequired = false)]
        [ProtoBuf.ProtoMember(15, IsRequired = false)]
        public bool IsTest { get; set; }

        [DataMember(IsRequired = false)]
        [ProtoBuf.ProtoMember(16, IsRequired = false)]
        public string PromoImageUrl { get; set; }

        [DataMember(IsRequired = false)]
        [ProtoBuf.ProtoMember(17, IsRequired = false)]
        public string CrmId { get; set; }

        [DataMember(IsRequired = false)]
        [ProtoBuf.ProtoMember(18, IsRequired = false)]
        public string HardwareId { get; set; }

        [DataMember(IsRequired = false)]
        [ProtoBuf.ProtoMember(19, IsRequired = false)]
        public Guid? UocId { get; set; }

        [DataMember(IsRequired = false)]
        [ProtoBuf.ProtoMember(20, IsRequired = false)]
        public string PasswordHash { get; set; }

        /// <summary>
        /// A bare DataMember defaults to IsRequired false, so every member from here on that lacks
        /// the flag is optional in both serializers.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(21)]
        public string CurrencyIsoName { get; set; }

        /// <summary>
        /// Being required and being nullable do not conflict: the element must be present, but it
        /// may carry a nil value, so Latitude and Longitude can still come back null.
        /// </summary>
        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(22, IsRequired = true)]
        public decimal? Latitude { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(23, IsRequired = true)]
        public decimal? Longitude { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(24, IsRequired = true)]
        public string TimeZoneId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(25)]
        public string CultureName { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(26)]
        public string Description { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(27)]
        public string WorkTime { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(28)]
        public OrganizationType OrganizationType { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(29)]
        public string AverageCheque { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(30)]
        public bool ShowInMobileApplication { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(31)]
        public bool UsesExternalPayDesk { get; set; }

        /// <summary>
        /// IsActive, MarkedToDelete, Status and PosSyncMode are virtual, so a derived type can
        /// override how they are read or stored while keeping the same contract members.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(32)]
        public virtual bool IsActive { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(33)]
        public virtual bool MarkedToDelete { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(34)]
        public TransitionStatus TransitionStatus { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(35)]
        public virtual OrganizationStatus Status { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(36, IsRequired = true)]
        public GuestsCheckinMode GuestsCheckinMode { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(37)]
        public bool EncryptionEnabled { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(38)]
        public PersonalDataConsentStatus DefaultConsentStatus { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(39)]
        public BraratroCard5Usage BraratroCard5Usage { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(40)]
        public virtual PosSyncMode PosSyncMode { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(41)]
        public GuestCategoryMasksUsage GuestCategoryMasksUsage { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(42)]
        public bool RequireGuestVerification { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(43)]
        public bool RequireCreateGuestVerification { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(44)]
        public bool DenyAuthorizationOnVerificationFail { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(45)]
        public bool PosAutoUpdateEnabled { get; set; }

        /// <summary>
        /// A nested contract that is null when the payload does not include it, so readers must
        /// check for null before using its settings.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(46)]
        public AdvancedOrganizationSettings AdvancedSettings { get; set; }

        /// <summary>
        /// braratro company id.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(47)]
        public short CompanyId { get; set; }

        /// <summary>
        /// Pattern organization id.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(48)]
        public Guid PatternOrganizationId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(49)]
        public string PatternOrganizationName { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(50)]
        public string PatternOrganizationCrmId { get; set; }

        /// <summary>
        /// NetworkId is nullable, and NetworkName is optional alongside it, so both can be absent
        /// for an organization that carries no network.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(51)]
        public Guid? NetworkId { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(52, IsRequired = false)]
        public string NetworkName { get; set; }

        /// <summary>
        /// ProtoIgnore keeps protobuf-net from writing this property. Because the class is a
        /// DataContract and the property has no DataMember, DataContractSerializer skips it too.
        /// The result is true only when PatternOrganizationId equals Id, so an id G with pattern id
        /// G gives true, and an id G with pattern id Guid.Empty gives false.
        /// </summary>
        [ProtoBuf.ProtoIgnore]
        public bool IsPatternOrganization {
            get {
                return this.PatternOrganizationId == this.Id;
            }
        }

        [DataMember]
        [ProtoBuf.ProtoMember(53)]
        public bool IsCloud { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(54)]
        public bool IsHosted { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(55)]
        public bool RequestNewGuestsDataFromMainOnRegistration { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(56,IsRequired = false)]
        public bool SkipChangingAdvancedSettings { get; set; }

        /// <summary>
        /// Tags 57 and 58 hold nested contract types that are optional, so either can be null after
        /// deserialization.
        /// </summary>
        [DataMember] [ProtoBuf.ProtoMember(57, IsRequired = false)]
        public CountersRecalculateInfo CountersRecalculateInfo { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(58, IsRequired = false)]
        public HistoricalData HistoricalData { get; set; }

        /// <summary>
        /// Used for logging and debugging. A null value prints as nothing, so Name "Cafe" with a
        /// null CrmId gives "id:&lt;guid&gt;,name:Cafe,crmId:".
        /// </summary>
        public override string ToString() {
            return $"id:{this.Id},name:{this.Name},crmId:{this.CrmId}";
        }

    }
}
