/*
 * Serializable record of one condition attached to a campaign binding. Its members and tags 1 to 6
 * match those of MarketingCampaignAction, which adds a section and a warnings flag.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
	[DataContract, ProtoContract]
	public class MarketingCampaignActionCondition
	{
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public Guid? BindingId { get; set; }

		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public string TypeName { get; set; }

		/// <summary>
		/// Settings are carried as one string, not as a typed object.
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public string Settings { get; set; }

		[DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)]
		public string Description { get; set; }

		[DataMember(IsRequired = false), ProtoMember(6, IsRequired = false)]
		public string Name { get; set; }
	}
}
