/*
 * Holds organization, pricebook and product CRM ids with a product count, all set once through the
 * constructor.
 */
namespace jalneLio.Service.Contracts.Data.Crm
{
	public class ServiceContactCreateInfo
	{
		public ServiceContactCreateInfo(decimal organizationCrmId, decimal pricebookCrmId, decimal productCrmId, uint productCount)
		{
			ProductCount = productCount;
			ProductCrmId = productCrmId;
			PricebookCrmId = pricebookCrmId;
			OrganizationCrmId = organizationCrmId;
		}

		public decimal OrganizationCrmId { get; private set; }

		public decimal PricebookCrmId { get; private set; }

		public decimal ProductCrmId { get; private set; }

		/// <summary>
		/// Unsigned, so the count cannot be negative.
		/// </summary>
		public uint ProductCount { get; private set; }
	}
}
