/*
 * Holds notification settings for a corporate nutrition program: a wallet notification switch and
 * type, a webhook switch with an optional endpoint id, and per-campaign settings. Every member is
 * marked required for both protobuf and DataContract serialization.
 */
using jalneLio.Common.Enums;
using jalneLio.Service.Contracts.Data.MarketingCampaign;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.CorporateNutritionOrganization
{
	[ProtoContract]
	[DataContract]
	public class CorporateNutritionOrganizationNotificationsSettings
	{
		[ProtoMember(1, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public bool IsSendWalletNotification { get; set; }

		[ProtoMember(2, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public WalletNotificationType WalletNotificationType { get; set; }

		[ProtoMember(3, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public bool IsSendWebHook { get; set; }

		[ProtoMember(4, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public Guid? WebHookEndpointId { get; set; }

		/// <summary>
		/// Starts as an empty array, so a newly constructed instance yields no null here until a
		/// caller or deserializer assigns one.
		/// </summary>
		[ProtoMember(5, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public MarketingCampaignNotificationsSettings[] CampaignsSettings { get; set; } = Array.Empty<MarketingCampaignNotificationsSettings>();
	}
}
