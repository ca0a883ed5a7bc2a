/*
 * Holds the schedule options for recalculating counters; every member is optional on the wire.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Settings
{
	[DataContract, ProtoContract]
	public class RecalculateCountersSettings
	{
		/// <summary>
		/// Nullable hours let a time stay unset instead of being sent as 0.
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(1)]
		public int? CountersRecalculateHour { get; set; }

		[DataMember(IsRequired = false), ProtoMember(2)]
		public int? NotRecalculatedNotifyHour { get; set; }

		[DataMember(IsRequired = false), ProtoMember(3)]
		public bool UseStagedRecalculate { get; set; }
	}
}
