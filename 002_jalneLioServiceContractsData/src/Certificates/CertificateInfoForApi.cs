/*
 * Carries a trimmed certificate view through data contracts only, with no protobuf mapping.
 * Compared with CertificateInfo, it drops the emitent, counteragent, display names, ServiceSum and
 * IsReadonly, and keeps dates as plain DateTimeOffset values.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;

namespace jalneLio.Service.Contracts.Data.Certificates
{
	[DataContract]
	public class CertificateInfoForApi
	{
		/// <summary>
		/// Private, so an empty instance is only reachable through deserialization.
		/// </summary>
		private CertificateInfoForApi()
		{
		}

		/// <summary>
		/// Sets the core fields, while ActivationDate, BlockDate, BlockReason and IsDeleted stay
		/// null or false until assigned.
		/// </summary>
		public CertificateInfoForApi(Guid id, Guid? guestId, CertificateType certificateType,
			decimal nominal, decimal balance, string number, string series, CertificateStatus status, int lifeTimeDays, DateTimeOffset issueDate)
		{
			Id = id;
			GuestId = guestId;
			CertificateType = certificateType;
			Nominal = nominal;
			Balance = balance;
			Number = number;
			Series = series;
			Status = status;
			LifeTimeDays = lifeTimeDays;
			IssueDate = issueDate;
		}

		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary>
		/// Nullable but required, so the member is written even when no guest is attached.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? GuestId { get; set; }

		[DataMember(IsRequired = true)]
		public CertificateType CertificateType { get; set; }

		[DataMember(IsRequired = true)]
		public CertificateStatus Status { get; set; }

		[DataMember(IsRequired = false)]
		public string Series { get; set; }

		[DataMember(IsRequired = true)]
		public string Number { get; set; }

		[DataMember(IsRequired = true)]
		public decimal Nominal { get; set; }

		[DataMember(IsRequired = true)]
		public decimal Balance { get; set; }

		[DataMember(IsRequired = true)]
		public int LifeTimeDays { get; set; }

		[DataMember(IsRequired = true)]
		public DateTimeOffset IssueDate { get; set; }

		[DataMember(IsRequired = false)]
		public DateTimeOffset? ActivationDate { get; set; }

		[DataMember(IsRequired = false)]
		public DateTimeOffset? BlockDate { get; set; }

		[DataMember(IsRequired = false)]
		public string BlockReason { get; set; }

		[DataMember(IsRequired = true)]
		public bool IsDeleted { get; set; }
	}
}
