/*
 * Counter recalculation status carried to clients as a data contract and a protobuf message. The
 * last recalculation time is wrapped in GrpcDateTimeOffset.
 */
namespace jalneLio.Service.Contracts.Data.Settings
{
	using System;
	using System.Runtime.Serialization;
	using jalneLio.Service.Contracts.CommonGrpc.Data;
	using ProtoBuf;

	/// <summary>
	/// Legacy Contract for grpc
	/// </summary>
	[DataContract, ProtoContract]
	public sealed class CountersRecalculateInfo
	{
		/// <summary>
		/// Public parameterless constructor for serializers; it leaves every member at its default.
		/// </summary>
		public CountersRecalculateInfo()
		{
		}

		public CountersRecalculateInfo(DateTimeOffset? lastRecalculate, string recalculateStatus,
			bool fullRecalculateCountersTaskExists, string fullRecalculateCountersTaskStatus)
		{
			// A missing time stays null rather than becoming a wrapped default value, so readers
			// can tell an absent time from a real one.
			LastRecalculate = lastRecalculate.HasValue ? new GrpcDateTimeOffset(lastRecalculate.Value) : null;
			RecalculateStatus = recalculateStatus;
			FullRecalculateCountersTaskExists = fullRecalculateCountersTaskExists;
			FullRecalculateCountersTaskStatus = fullRecalculateCountersTaskStatus;
		}

		[DataMember(IsRequired = false), ProtoMember(1)]
		public GrpcDateTimeOffset LastRecalculate { get; set; }

		[DataMember]
		[ProtoMember(2)]
		public string RecalculateStatus { get; set; }

		[DataMember]
		[ProtoMember(3)]
		public bool FullRecalculateCountersTaskExists { get; set; }

		[DataMember]
		[ProtoMember(4)]
		public string FullRecalculateCountersTaskStatus { get; set; }
	}
}
