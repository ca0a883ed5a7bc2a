/*
 * Carries organization and marketing campaign ids and names, a transactions count, and an order's
 * revision, number and open time for the data-contract serializer.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
	[DataContract]
	public sealed class NotBoundHoldMoneyFromOrderTransactionInfo
	{
		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public string OrganizationName { get; set; }

		[DataMember]
		public int TransactionsCount { get; set; }

		[DataMember]
		public Guid OrganizationId { get; set; }

        /// <summary>
        /// Has no DataMember, so under the opt-in DataContract it is not serialized.
        /// </summary>
        public string AdministratorEmail { get; set; }

        [DataMember]
		public Guid MarketingCampaignId { get; set; }

		[DataMember]
		public string MarketingCampaignName { get; set; }

		[DataMember]
		public long Revision { get; set; }

		[DataMember]
		public int OrderNumber { get; set; }

		[DataMember]
		public DateTime OrderOpenTime { get; set; }
	}
}
