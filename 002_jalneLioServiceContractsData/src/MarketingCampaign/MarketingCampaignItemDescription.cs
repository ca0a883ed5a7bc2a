/*
 * Name, description and type name of one available action or condition, as listed by
 * AvailableMarketingCampaignActionsAndConditions.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
	/// <summary>
	/// All three members are required by both serializers.
	/// </summary>
	[DataContract, ProtoContract]
	public class MarketingCampaignItemDescription
	{
		/// <summary>
		/// Name
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public string Name { get; set; }

		/// <summary>
		/// Description
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public string Description { get; set; }

		/// <summary>
		/// .NET type name
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public string TypeName { get; set; }
	}
}
