namespace jalneLio.Service.Contracts.Data.Crm
{
	/// <summary>
	/// Link between a CRM module id and an organization; all values are stored as given, with no
	/// checks.
	/// </summary>
	public class CrmOrganizationToApplicationLink
	{
		/// <summary> Ид приложения </summary>
		public string ModuleId { get; set; }

		/// <summary> Количество </summary>
		public decimal Quantity { get; set; }

		/// <summary> Ид компании </summary>
		public decimal OrganizationId { get; set; }

		public CrmOrganizationToApplicationLink(string moduleId, decimal quantity, decimal organizationId)
		{
			ModuleId = moduleId;
			Quantity = quantity;
			OrganizationId = organizationId;
		}
	}
}
