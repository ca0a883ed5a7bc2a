/*
 * Holds per-organization POS settings: an optional offline threshold and a combo auto-pickup
 * switch. It serializes with both DataContractSerializer and protobuf-net.
 */
namespace jalneLio.Service.Contracts.Data
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [ProtoBuf.ProtoContract]
    public sealed class PosSettings
    {
        /// <summary>
        /// This private parameterless constructor is there for deserialization. The setters stay
        /// public, so values can still change after construction.
        /// </summary>
        private PosSettings() { }

        public PosSettings(Guid organizationId, TimeSpan? offlineThreshold, bool comboAutoPickupEnabled)
        {
            this.OrganizationId = organizationId;
            this.OfflineThreshold = offlineThreshold;
            this.ComboAutoPickupEnabled = comboAutoPickupEnabled;
        }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public Guid OrganizationId { get; set; }

        /// <summary>
        /// The element is required but the type is nullable, so a payload must include it, yet it
        /// may carry nil, leaving OfflineThreshold null.
        /// </summary>
        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public TimeSpan? OfflineThreshold { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoBuf.ProtoMember(3, IsRequired = true)]
        public bool ComboAutoPickupEnabled { get; set; }
    }
}
