/*
 * Carries a DateTime through protobuf and data contracts as its ticks plus its kind. An implicit
 * conversion builds the wrapper, and ToDateTime rebuilds an equal value with the same kind.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.CommonGrpc.Data
{
    /// <summary>
    /// DateTime as a protobuf message: the ticks and the kind.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class GrpcDateTime
    {
        [DataMember(Order = 1)]
        [ProtoMember(1)]
        public long Ticks { get; set; }

        [DataMember(Order = 2)]
        [ProtoMember(2)]
        public DateTimeKind Kind { get; set; }

        /// <summary>
        /// Midnight of the same day, with the kind kept.
        /// </summary>
        public DateTime Date => ToDateTime().Date;

        public DateTime ToDateTime() => new DateTime(Ticks, Kind);

        public static implicit operator GrpcDateTime(DateTime value) => new GrpcDateTime { Ticks = value.Ticks, Kind = value.Kind };
    }
}
