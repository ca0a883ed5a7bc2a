/*
 * Describes a certificate series for data-contract and protobuf transfer: identity, name, product
 * code, and deleted and read-only flags.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Certificates
{
	[DataContract, ProtoContract]
	public class CertificateSeriesInfo
	{
		/// <summary>
		/// Private, so ordinary callers must use the full constructor.
		/// </summary>
		private CertificateSeriesInfo()
		{
		}

		public CertificateSeriesInfo(Guid id, string name, string productCode, bool isDeleted, bool isReadonly)
		{
			Id = id;
			Name = name;
			ProductCode = productCode;
			IsDeleted = isDeleted;
			IsReadonly = isReadonly;
		}

		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }
	
		/// <summary>
		/// The only optional member: protobuf-net skips it when null, and data contracts accept its
		/// absence.
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(2)]
		public string Name { get; set; }

		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public string ProductCode { get; set; }

		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public bool IsDeleted { get; set; }

		[DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)]
		public bool IsReadonly { get; set; }
	}
}
