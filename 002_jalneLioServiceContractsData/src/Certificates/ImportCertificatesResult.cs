/*
 * Reports import counts (newly imported, already existing, existing but deleted) and whether the
 * import is unfinished, on top of what BaseImportResult carries.
 */
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Front.Data.Guests;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Certificates
{
	[DataContract, ProtoContract]
	public class ImportCertificatesResult : BaseImportResult
	{
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public int Imported { get; set; }

		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public int Exists { get; set; }

		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public int ExistsDeleted { get; set; }

		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public bool ImportIsNotFinished { get; set; }
	}
}
