/*
 * Bundles what the UI shows for one marketing campaign: lists of action settings and condition
 * settings, an optional wallet id, and a flag for using exchange rates in conditions. Settings
 * read through protobuf still need RestoreValueAfterGrpcDeserialization before their Value is
 * used.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
    [DataContract]
    [ProtoContract]
    public sealed class MarketingCampaignSettingsInfoForUi
    {
        /// <summary>
        /// Настройки действий для акции
        /// </summary>
        [DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
        public List<MarketingCampaignSetting> ActionSettings { get; set; } = new List<MarketingCampaignSetting>();

        /// <summary>
        /// Настройки условий для акции
        /// </summary>
        [DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
        public List<MarketingCampaignSetting> ConditionSettings { get; set; } = new List<MarketingCampaignSetting>();

        /// <summary>
        /// Marked required yet nullable, so the member must be present on a data contract read
        /// while null still stands for no wallet id.
        /// </summary>
        [DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
        [CanBeNull] public Guid? WalletId { get; set; }

        /// <summary>
        /// Можно ли использовать курс валют в условиях.
        /// </summary>
        [DataMember(IsRequired = true)]
        [ProtoMember(4, IsRequired = true)]
        public bool IsExchangeRateEnabled { get; set; }
    }
}
