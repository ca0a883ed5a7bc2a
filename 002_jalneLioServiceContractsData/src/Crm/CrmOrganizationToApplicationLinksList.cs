using System.Collections.Generic;

namespace jalneLio.Service.Contracts.Data.Crm
{
	public class CrmOrganizationToApplicationLinksList
	{
		/// <summary> Ид организации или договора в CRM </summary>
		public string CrmId { get; }

		/// <summary> Список связей </summary>
		public IList<CrmOrganizationToApplicationLink> Links { get; }

		/// <summary>
		/// Инициализация нового экземпляра класса <see cref="CrmOrganizationToApplicationLinksList"/>
		/// </summary>
		/// <param name="crmId">Ид организации или договора в CRM</param>
		/// <param name="links">Список связей</param>
		public CrmOrganizationToApplicationLinksList(string crmId, IList<CrmOrganizationToApplicationLink> links)
		{
			// Both values are kept as passed: a null id or list is not rejected, and the list
			// reference is shared with the caller rather than copied.
			CrmId = crmId;
			Links = links;
		}
	}
}
