/*
 * Archiving progress for an organization: two HistoricalDataItem records, one for statistics
 * gathering and one for archive counter calculation, plus an archiving date. All three are
 * optional in both serializers, so any of them may be null.
 */
namespace jalneLio.Service.Contracts.Data.Settings
{
	using ProtoBuf;
	using System.Runtime.Serialization;

	using jalneLio.Service.Contracts.CommonGrpc.Data;

	[DataContract, ProtoContract]
	public sealed class HistoricalData
	{
		[DataMember(IsRequired = false), ProtoMember(1, IsRequired = false)]
		public HistoricalDataItem StatisticsGathering
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(2, IsRequired = false)]
		public HistoricalDataItem ArchiveCountersCalculation
		{
			get; set;
		}

		[DataMember(IsRequired = false), ProtoMember(3, IsRequired = false)]
		public GrpcDateTime ArchivingDate
		{
			get; set;
		}
	}
}
