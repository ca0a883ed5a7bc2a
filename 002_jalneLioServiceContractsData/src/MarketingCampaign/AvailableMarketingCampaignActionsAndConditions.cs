/*
 * Pairs two lists of item descriptions, one for actions and one for conditions, as a single
 * serializable result.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
	/// <summary>
	/// Both lists are initialised to empty lists, so a caller that adds nothing still gets empty
	/// collections rather than null.
	/// </summary>
	[DataContract, ProtoContract]
	public class AvailableMarketingCampaignActionsAndConditions
	{
		/// <summary>
		/// Actions
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public List<MarketingCampaignItemDescription> Actions { get; set; } = new List<MarketingCampaignItemDescription>();

		/// <summary>
		/// Conditions
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public List<MarketingCampaignItemDescription> Conditions { get; set; } = new List<MarketingCampaignItemDescription>();
	}
}
