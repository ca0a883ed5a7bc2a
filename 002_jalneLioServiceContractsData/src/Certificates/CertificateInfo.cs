/*
 * Describes one certificate as a transfer object for both the data-contract serializer and
 * protobuf-net. Identity, owner, guest, type, status, money amounts and lifetime are plain
 * members, and each enum comes with a display-name string. Each of the three dates is exposed as a
 * DateTimeOffset property for data contracts but stored in a private GrpcDateTimeOffset field that
 * only protobuf sees. As a result, the two serializers read different members for the same value.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Certificates
{
	[DataContract, ProtoContract]
	public class CertificateInfo
	{
		/// <summary>
		/// Private, so ordinary callers must supply every core field, while deserialization can
		/// still get an empty instance.
		/// </summary>
		private CertificateInfo()
		{
		}

		/// <summary>
		/// Fills the core fields only, so ServiceSum, ActivationDate, BlockDate, BlockReason,
		/// IsDeleted and IsReadonly keep their defaults until assigned. The parameter order does
		/// not follow the protobuf field numbers, so match arguments by name, not position.
		/// </summary>
		public CertificateInfo(Guid id, Guid emitentId, CertificateCounteragentType counteragentType, string counteragentTypeName, Guid? counteragentId, string counteragentName,
			Guid? guestId, string guestName, CertificateType certificateType, string certificateTypeName, decimal nominal, decimal balance,
			string number, string series, CertificateStatus status, string statusName, int lifeTimeDays, DateTimeOffset issueDate)
		{
			Id = id;
			EmitentId = emitentId;
			CounteragentType = counteragentType;
			CounteragentTypeName = counteragentTypeName;
			CounteragentId = counteragentId;
			CounteragentName = counteragentName;
			GuestId = guestId;
			GuestName = guestName;
			CertificateType = certificateType;
			CertificateTypeName = certificateTypeName;
			Nominal = nominal;
			Balance = balance;
			Number = number;
			Series = series;
			Status = status;
			StatusName = statusName;
			LifeTimeDays = lifeTimeDays;
			IssueDate = issueDate;
		}

		/// <summary>
		/// Protobuf field numbers 1 to 24 define the wire layout. Renumbering or reusing one breaks
		/// exchange with peers that still use the old numbers.
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public Guid EmitentId { get; set; }

		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public CertificateCounteragentType CounteragentType { get; set; }

		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public string CounteragentTypeName { get; set; }

		/// <summary>
		/// Nullable yet marked required, so the member must appear in a data-contract payload even
		/// when it holds null.
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)]
		public Guid? CounteragentId { get; set; }

		[DataMember(IsRequired = true), ProtoMember(6, IsRequired = true)]
		public string CounteragentName { get; set; }

		[DataMember(IsRequired = true), ProtoMember(7, IsRequired = true)]
		public Guid? GuestId { get; set; }

		[DataMember(IsRequired = true), ProtoMember(8, IsRequired = true)]
		public string GuestName { get; set; }

		[DataMember(IsRequired = true), ProtoMember(9, IsRequired = true)]
		public CertificateType CertificateType { get; set; }

		[DataMember(IsRequired = true), ProtoMember(10, IsRequired = true)]
		public string CertificateTypeName { get; set; }

		[DataMember(IsRequired = true), ProtoMember(11, IsRequired = true)]
		public CertificateStatus Status { get; set; }

		[DataMember(IsRequired = true), ProtoMember(12, IsRequired = true)]
		public string StatusName { get; set; }

		[DataMember(IsRequired = false), ProtoMember(13, IsRequired = false)]
		public string Series { get; set; }

		[DataMember(IsRequired = true), ProtoMember(14, IsRequired = true)]
		public string Number { get; set; }

		[DataMember(IsRequired = true), ProtoMember(15, IsRequired = true)]
		public decimal Nominal { get; set; }

		[DataMember(IsRequired = true), ProtoMember(16, IsRequired = true)]
		public decimal Balance { get; set; }

		[DataMember(IsRequired = true), ProtoMember(17, IsRequired = true)]
		public decimal ServiceSum { get; set; }

		[DataMember(IsRequired = true), ProtoMember(18, IsRequired = true)]
		public int LifeTimeDays { get; set; }

		[DataMember(IsRequired = true), ProtoIgnore]
		public DateTimeOffset IssueDate
		{
			// If protobuf left the wrapper unset, the getter falls back to
			// GrpcDateTimeOffset.Default and converts that instead of the missing field.
			get => issueDate ?? GrpcDateTimeOffset.Default;
			set => issueDate = value;
		}

		/// <summary>
		/// Protobuf-only carrier for IssueDate, ignored by data contracts; the value moves through
		/// the conversion between DateTimeOffset and GrpcDateTimeOffset.
		/// </summary>
		[IgnoreDataMember]
		[ProtoMember(19, IsRequired = true)]
		private GrpcDateTimeOffset issueDate;

		[DataMember(IsRequired = false), ProtoIgnore]
		public DateTimeOffset? ActivationDate
		{
			// Unlike IssueDate, there is no Default fallback: the value goes through the
			// GrpcDateTimeOffset conversion as is in both directions, and BlockDate works the same
			// way.
			get => activationDate;
			set => activationDate = value;
		}

		[IgnoreDataMember]
		[ProtoMember(20, IsRequired = true)]
		private GrpcDateTimeOffset activationDate;

		[DataMember(IsRequired = false), ProtoIgnore]
		public DateTimeOffset? BlockDate
		{
			get => blockDate;
			set => blockDate = value;
		}

		[IgnoreDataMember]
		[ProtoMember(21, IsRequired = true)]
		private GrpcDateTimeOffset blockDate;

		[DataMember(IsRequired = false), ProtoMember(22, IsRequired = false)]
		public string BlockReason { get; set; }

		[DataMember(IsRequired = true), ProtoMember(23, IsRequired = true)]
		public bool IsDeleted { get; set; }

		/// <summary>
		/// Declared without IsRequired, so protobuf-net omits it from the wire when it is false.
		/// </summary>
		[DataMember, ProtoMember(24)]
		public bool IsReadonly { get; set; }
	}
}
