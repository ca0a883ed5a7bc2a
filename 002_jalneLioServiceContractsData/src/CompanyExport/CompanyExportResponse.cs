using System.Collections.Generic;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.CompanyExport
{
	/// <summary>
	/// Has no DataContract attribute, so the DataMember attributes below are not honoured and every
	/// public property is serialized by its name.
	/// </summary>
	public class CompanyExportResponse
	{
		[DataMember]
		public List<string> CrmIds { get; set; }

		/// <summary>
		/// Ошибки, ключ - crmId, если известен, иначе null, значение - сообщения об ошибке.
		/// </summary>
		[DataMember]
		public Dictionary<string, string> Errors { get; set; }

		protected CompanyExportResponse() { }

		public CompanyExportResponse(List<string> crmIds, Dictionary<string, string> errors)
		{
			CrmIds = crmIds;
			Errors = errors;
		}
	}
}
