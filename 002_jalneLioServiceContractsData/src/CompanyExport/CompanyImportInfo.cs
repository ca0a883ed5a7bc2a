/*
 * Holds two transfer types for company export and import. CompanyImportInfo describes one received
 * company for monitoring: local and source company ids, CRM id, sending server, receive, import
 * and error times, status, failure count and a deleted flag. ExportCompanyRequest asks for an
 * organization or network to be exported to a named import server on behalf of a user.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.CompanyExport
{
	[DataContract, ProtoContract]
	public class CompanyImportInfo
	{
		public CompanyImportInfo()
		{
		}

		/// <summary>
		/// Every property is set here. The date arguments, including the nullable ones, are
		/// converted to GrpcDateTimeOffset on assignment.
		/// </summary>
		public CompanyImportInfo(Guid id, short companyId, string companyName, short sourceCompanyId, string crmId,
			DateTimeOffset whenCreated, string exportServerName, DateTimeOffset? lastReceiveDate, DateTimeOffset? lastImportDate,
			CompanyImportStatus status, string lastErrorMessage, DateTimeOffset? lastErrorDate, int failCount, bool isDeleted)
		{
			Id = id;
			CompanyId = companyId;
			CompanyName = companyName;
			SourceCompanyId = sourceCompanyId;
			CrmId = crmId;
			WhenCreated = whenCreated;
			ExportServerName = exportServerName;
			LastReceiveDate = lastReceiveDate;
			LastImportDate = lastImportDate;
			Status = status;
			LastErrorMessage = lastErrorMessage;
			LastErrorDate = lastErrorDate;
			FailCount = failCount;
			IsDeleted = isDeleted;
		}

		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public short CompanyId { get; set; }

		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public string CompanyName { get; set; }

		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public short SourceCompanyId { get; set; }

		[DataMember(IsRequired = false), ProtoMember(5, IsRequired = false)]
		public string CrmId { get; set; }

		/// <summary>
		/// The wrapper type is exposed directly, unlike CertificateInfo, which hides its wrapper
		/// behind a DateTimeOffset property.
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(6, IsRequired = true)]
		public GrpcDateTimeOffset WhenCreated { get; set; }

		/// <summary>
		/// Имя сервера-отправителя для отображения при глобальном мониторинге
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(7, IsRequired = true)]
		public string ExportServerName { get; set; }

		[DataMember(IsRequired = true), ProtoMember(8, IsRequired = true)]
		public GrpcDateTimeOffset LastReceiveDate { get; set; }

		[DataMember(IsRequired = true), ProtoMember(9, IsRequired = true)]
		public GrpcDateTimeOffset LastImportDate { get; set; }

		[DataMember(IsRequired = true), ProtoMember(10, IsRequired = true)]
		public CompanyImportStatus Status { get; set; }

		[DataMember(IsRequired = true), ProtoMember(11, IsRequired = true)]
		public string LastErrorMessage { get; set; }

		[DataMember(IsRequired = true), ProtoMember(12, IsRequired = true)]
		public GrpcDateTimeOffset LastErrorDate { get; set; }

		/// <summary>
		/// Required here, whereas the export-side counters in CompanyExportInfo are optional.
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(13, IsRequired = true)]
		public int FailCount { get; set; }

		[DataMember(IsRequired = true), ProtoMember(14, IsRequired = true)]
		public bool IsDeleted { get; set; }
	}

	/// <summary>
	/// Private setters fix the values once the constructor runs, while the serializers can still
	/// populate them.
	/// </summary>
	[DataContract, ProtoContract]
	public sealed class ExportCompanyRequest
	{
		/// <summary>
		/// Private, so outside code must pass all three values.
		/// </summary>
		private ExportCompanyRequest()
		{
		}

		public ExportCompanyRequest(Guid organizationOrNetworkId, string importServerName, string userName)
		{
			OrganizationOrNetworkId = organizationOrNetworkId;
			ImportServerName = importServerName;
			UserName = userName;
		}

		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid OrganizationOrNetworkId { get; private set; }

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public string ImportServerName { get; private set; }

		/// <summary>
		/// Protobuf field 99 leaves numbers 3 to 98 unused. Keep it at 99 so peers on the current
		/// layout still read the user name.
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(99, IsRequired = true)]
		public string UserName { get; private set; }
	}
}
