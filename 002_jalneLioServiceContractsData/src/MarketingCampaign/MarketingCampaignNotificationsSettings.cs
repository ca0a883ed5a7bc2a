/*
 * Top of the notification settings tree: a campaign holds binding settings, and each binding holds
 * per-action settings.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
	[DataContract, ProtoContract]
	public class MarketingCampaignNotificationsSettings
	{
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid MarketingCampaignId { get; set; }

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public string MarketingCampaignName { get; set; }

		/// <summary>
		/// Empty array by default, so a campaign without bindings needs no null check.
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public BindingNotificationsSettings[] Bindings { get; set; } = Array.Empty<BindingNotificationsSettings>();
	}
}
