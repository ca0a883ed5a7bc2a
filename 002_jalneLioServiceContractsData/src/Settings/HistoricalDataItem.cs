namespace jalneLio.Service.Contracts.Data.Settings
{
	using System.Runtime.Serialization;

	using jalneLio.Common.Enums;
	using jalneLio.Service.Contracts.CommonGrpc.Data;

	using ProtoBuf;

	/// <summary>
	/// ProcessedDate is marked optional, and DateToProcess and Status have no IsRequired, so they
	/// are optional as well. A missing Status reads as the enum's zero value.
	/// </summary>
	[DataContract, ProtoContract]
	public sealed class HistoricalDataItem
	{
		/// <summary>
		/// Дата, когда по организации был закончен расчет.
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(1, IsRequired = false)]
		public GrpcDateTime ProcessedDate
		{
			get; set;
		}

		/// <summary>
		/// Дата, за которую следует производить расчет.
		/// </summary>
		[DataMember, ProtoMember(2)]
		public GrpcDateTime DateToProcess
		{
			get; set;
		}

		/// <summary>
		/// Статус расчета по организации.
		/// </summary>
		[DataMember, ProtoMember(3)]
		public ArchivingCompanyStatus Status
		{
			get; set;
		}
	}
}
