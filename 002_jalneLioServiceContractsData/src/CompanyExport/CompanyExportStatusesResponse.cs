/*
 * Returns two string-to-string maps, statuses and errors, for data contracts. The protected
 * constructor leaves an empty instance for deserialization and subclasses.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.CompanyExport
{
	[DataContract]
	public class CompanyExportStatusesResponse
	{
		[DataMember]
		public Dictionary<string, string> Statuses { get; set; }

		[DataMember]
		public Dictionary<string, string> Errors { get; set; }

		protected CompanyExportStatusesResponse() { }

		public CompanyExportStatusesResponse(Dictionary<string, string> statuses, Dictionary<string, string> errors)
		{
			Statuses = statuses;
			Errors = errors;
		}
	}
}
