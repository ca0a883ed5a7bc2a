/*
 * DataContract-only summary of a campaign, with no protobuf attributes. It holds a subset of
 * MarketingCampaign's fields and adds IsStored and ShortUrl.
 */
using System;
using System.Runtime.Serialization;


namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
	[DataContract]
	public class MarketingCampaignInfo
	{
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true)]
		public bool IsActive { get; set; }

		[DataMember(IsRequired = true)]
		public bool IsActiveByDates { get; set; }

		/// <summary>
		/// A plain DateTime here, not the GrpcDateTime wrapper that MarketingCampaign uses for
		/// protobuf.
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime PeriodFrom { get; set; }

		/// <summary>
		/// Required but nullable, so the member must be present in the payload even when there is
		/// no end date.
		/// </summary>
		[DataMember(IsRequired = true)]
		public DateTime? PeriodTo { get; set; }

		[DataMember(IsRequired = true)]
		public Guid? OriginNetworkId { get; set; }

		[DataMember(IsRequired = true)]
		public Guid? OriginOrganizationId { get; set; }

		[DataMember(IsRequired = true)]
		public string DescriptionForUsers { get; set; }

		[DataMember(IsRequired = true)]
		public string NameForUserText { get; set; }

		[DataMember(IsRequired = true)]
		public string ImageUrl { get; set; }
		

		[DataMember(IsRequired = true)]
		public bool IsStored { get; set; }

		[DataMember(IsRequired = true)]
		public string ShortUrl { get; set; }
	}
}
