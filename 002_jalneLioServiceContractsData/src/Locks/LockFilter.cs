/*
 * Selects locks for one organization or network by flags for long locks, overdue locks and locks
 * in the WithoutPos state, plus an optional minimum duration in milliseconds.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Locks
{
    [DataContract]
    [ProtoContract]
    public class LockFilter
    {
        [DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)] public Guid OrganizationOrNetworkId { get; set; } = Guid.Empty;
        [DataMember, ProtoMember(2)] public bool OnlyLong { get; set; }
        /// <summary>
        /// Nullable, so a filter can leave the minimum duration unset.
        /// </summary>
        [DataMember, ProtoMember(3)] public int? MinDurationMs { get; set; }
        [DataMember, ProtoMember(4)] public bool Overdue { get; set; }
        [DataMember, ProtoMember(5)] public bool WithoutPos { get; set; }
    }
}
