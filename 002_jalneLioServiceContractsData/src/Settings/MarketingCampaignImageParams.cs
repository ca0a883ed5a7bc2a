/*
 * Carries the URLs of a full-size and a small marketing image, both optional in the data contract.
 */
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.Settings
{
	[DataContract]
	public sealed class MarketingCampaignImageParams
	{
		[DataMember(IsRequired = false)]
		public string ImageUrl { get; set; }

		[DataMember(IsRequired = false)]
		public string SmallImageUrl { get; set; }
	}
}
