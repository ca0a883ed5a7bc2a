/*
 * Holds one CRM service contract line as values set only by the constructor: contract and line
 * ids, organization, product and quantity, status text, and start, due and optional end dates.
 */
using System;

namespace jalneLio.Service.Contracts.Data.Crm
{
	public class CrmServiceContractItemInfo
	{
		/// <summary>
		/// Assigns every argument unchanged, in reverse order. No check ties the dates together or
		/// restricts the status string.
		/// </summary>
		public CrmServiceContractItemInfo(long serviceContractId, long serviceContractLineId, long organizationId, long productId, long productQuantity, string status, DateTime startDate, DateTime? endDate, DateTime dueDate)
		{
			EndDate = endDate;
			DueDate = dueDate;
			StartDate = startDate;
			Status = status;
			ProductQuantity = productQuantity;
			ProductId = productId;
			OrganizationId = organizationId;
			ServiceContractLineId = serviceContractLineId;
			ServiceContractId = serviceContractId;
		}

		public long ServiceContractId { get; private set; }

		public long ServiceContractLineId { get; private set; }

		public long OrganizationId { get; private set; }

		public long ProductId { get; private set; }

		public long ProductQuantity { get; private set; }

		public string Status { get; private set; }

		public DateTime StartDate { get; private set; }

		public DateTime DueDate { get; private set; }

		public DateTime? EndDate { get; private set; }
	}
}
