/*
 * Describes one legal entity's SMS state: name, organization count, balance, a sender name per
 * wallet kind, email, the selected provider and its configuration.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.SMS
{
    [DataContract]
    [ProtoContract]
    public sealed class LegalEntityBalanceItem
    {
        /// <summary>
        /// Only the id is required on the wire. When any other field is absent, it keeps its type
        /// default: 0 for the ints, false for the bools and null for the strings.
        /// </summary>
        [DataMember(IsRequired = true)] [ProtoMember(1, IsRequired = true)]
        public Guid LegalEntityId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string LegalEntityName { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public int OrganizationCount { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public int SmsBalance { get; set; }

        /// <summary>
        /// The three sender names match the three LegalEntityWalletType members that
        /// GetLocalizedName names.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public string SubscriptionSmsSenderName { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public string DeliverySmsSenderName { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public string ServiceSmsSenderName { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public string LegalEntityEmail { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public SmsProviders SmsProvider { get; set; }

        [DataMember]
        [ProtoMember(10)]
        public bool UseCustomProviderConfiguration { get; set; }

        /// <summary>
        /// Reading Configuration on a wrapper marked IsBroken throws, so check that flag first.
        /// </summary>
        [DataMember]
        [ProtoMember(11)]
        public SmsServiceConfigurationWrapper SmsServiceConfiguration { get; set; }

        [DataMember]
        [ProtoMember(12)]
        public bool CanManageSmsBalance { get; set; }
    }
}
