/*
 * Carries a nullable DateTimeOffset as a HasValue flag, the clock ticks and the offset in minutes.
 * The parameterless constructor and a null source both give an empty wrapper, which converts back
 * to null.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.CommonGrpc.Data
{
    /// <summary>
    /// Nullable DateTimeOffset as a protobuf message; an empty wrapper (HasValue false) stands for null.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class GrpcDateTimeOffset
    {
        public static readonly GrpcDateTimeOffset Default = new GrpcDateTimeOffset(default(DateTimeOffset));

        public GrpcDateTimeOffset()
        {
        }

        public GrpcDateTimeOffset(DateTimeOffset value)
        {
            HasValue = true;
            Ticks = value.Ticks;
            // DateTimeOffset only allows whole-minute offsets, so the cast loses nothing. For
            // example, +05:30 is stored as 330 and FromMinutes(330) restores it.
            OffsetMinutes = (int)value.Offset.TotalMinutes;
        }

        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public bool HasValue { get; set; }

        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public long Ticks { get; set; }

        [DataMember(Order = 3)]
        [ProtoMember(3)]
        public int OffsetMinutes { get; set; }

        public static implicit operator GrpcDateTimeOffset(DateTimeOffset? value) =>
            value.HasValue ? new GrpcDateTimeOffset(value.Value) : new GrpcDateTimeOffset();

        /// <summary>
        /// Both a null reference and an empty wrapper give null.
        /// </summary>
        public static implicit operator DateTimeOffset?(GrpcDateTimeOffset value) =>
            value != null && value.HasValue ? new DateTimeOffset(value.Ticks, TimeSpan.FromMinutes(value.OffsetMinutes)) : (DateTimeOffset?)null;

        /// <summary>
        /// An empty or null wrapper becomes default(DateTimeOffset): tick zero with a zero offset.
        /// </summary>
        public static implicit operator DateTimeOffset(GrpcDateTimeOffset value) => ((DateTimeOffset?)value).GetValueOrDefault();
    }
}
