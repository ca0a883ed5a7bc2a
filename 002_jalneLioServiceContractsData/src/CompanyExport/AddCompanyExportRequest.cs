/*
 * Carries a company export request that adds an import server name to the CRM ids handed to the
 * CompanyExportRequest base constructor. The protected parameterless constructor is left for
 * serializers.
 */
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.CompanyExport
{
	/// <summary> Запрос на экспорт компании </summary>
	[DataContract]
	public class AddCompanyExportRequest : CompanyExportRequest
	{
		/// <summary>
		/// Сервер импорта
		/// </summary>
		[DataMember(Name = "importServerName")]
		public string ImportServerName { get; set; }

        protected AddCompanyExportRequest() {}

		public AddCompanyExportRequest(string importServerName, params string[] crmIds) : base(crmIds)
		{
			ImportServerName = importServerName;
		}
	}
}
