/*
 * Wraps a list of certificate series together with a list-level read-only flag, for both
 * serializers.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Certificates
{
	[DataContract, ProtoContract]
	public class CertificatesSeriesInfoList
	{
		/// <summary>
		/// Starts as an empty list rather than null.
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public List<CertificateSeriesInfo> CertificateSeries { get; set; } = new List<CertificateSeriesInfo>();

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public bool IsReadonly { get; set; }
	}
}
