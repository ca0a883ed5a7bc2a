/*
 * Describes one lock for monitoring: its id, company, purpose, read or write mode, timeout, start
 * time, owning thread, correlation id and waiter count. Init stamps the current thread, the
 * current time and the ambient correlation id, so it must run on the thread that takes the lock.
 * CreateCopy goes through Init and therefore takes fresh values for those fields. The start time
 * travels as a DateTime in the data contract and as a GrpcDateTime field in protobuf, and both
 * share one storage.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Common;
using jalneLio.Common.Logging;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Locks
{
    [DataContract]
    [ProtoContract]
    public class LockInfo
    {
        [DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)] public Guid Id { get; set; }
        [DataMember(IsRequired = false), ProtoMember(2, IsRequired = false)] public string CompanyName { get; set; }
        [DataMember(IsRequired = false), ProtoMember(3, IsRequired = false)] public bool IsNetwork { get; set; }
        [DataMember(IsRequired = false), ProtoMember(4, IsRequired = false)] public string CrmId { get; set; }
        [DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)] public short CompanyId { get; set; }
        [DataMember(IsRequired = false), ProtoMember(6, IsRequired = false)] public string Purpose { get; set; }
        /// <summary>
        /// Protobuf carries the start time through this field, while the data contract uses
        /// StartTime. Both read and write the same value.
        /// </summary>
        [IgnoreDataMember] [ProtoMember(7, IsRequired = true)] private GrpcDateTime startTime;
        [DataMember(IsRequired = true)]
        [ProtoIgnore]
        public DateTime StartTime
        {
            // If protobuf left the field empty, the getter returns default(DateTime) instead of
            // throwing.
            get => startTime?.ToDateTime() ?? default;
            // Converts through GrpcDateTime's explicit conversion from DateTime, which keeps the
            // protobuf field filled whenever StartTime is set.
            set => startTime = (GrpcDateTime)value;
        }

        [DataMember(IsRequired = false), ProtoMember(8, IsRequired = false)] public int TimeoutMs { get; set; }
        [DataMember(IsRequired = true), ProtoMember(9, IsRequired = true)] public bool IsWrite { get; set; }
        [DataMember(IsRequired = true), ProtoMember(10, IsRequired = true)] public bool IsLongLock { get; set; }
        [DataMember(IsRequired = true), ProtoMember(11, IsRequired = true)] public Guid CorrelationId { get; set; }
        [DataMember(IsRequired = true), ProtoMember(12, IsRequired = true)] public int ThreadId { get; set; }
        [DataMember(IsRequired = true), ProtoMember(13, IsRequired = true)] public int WaitersCount { get; set; }

        /// <summary>
        /// Computed from StartTime to now on every read, so it keeps growing while the lock is
        /// held. The int cast drops the fraction, so 1500.9 ms elapsed reads as 1500.
        /// </summary>
        [ProtoIgnore]
        public int DurationMs => (int)(SystemTime.UtcNow - StartTime).TotalMilliseconds;

        /// <summary>
        /// Public parameterless constructor for serializers and for callers that fill the object
        /// later through Init.
        /// </summary>
        public LockInfo() {}

        private LockInfo(Guid id, short companyId, string purpose, bool isWrite, bool isLongLock, TimeSpan timeout)
        {
            Init(id, companyId, purpose, isWrite, isLongLock, timeout);
        }

        /// <summary>
        /// Overwrites every field it sets and leaves CompanyName, IsNetwork, CrmId and WaitersCount
        /// as they were.
        /// </summary>
        public void Init(Guid id, short companyId, string purpose, bool isWrite, bool isLongLock, TimeSpan timeout)
        {
            Id = id;
            CompanyId = companyId;
            Purpose = purpose;
            // Records the calling thread, so the value is only meaningful when Init runs on the
            // thread that owns the lock.
            ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            IsWrite = isWrite;
            IsLongLock = isLongLock;
            // Truncates to whole milliseconds, so a 2.5 ms timeout is stored as 2.
            TimeoutMs = (int)timeout.TotalMilliseconds;
            // Goes through the StartTime property so the protobuf field is filled as well.
            StartTime = SystemTime.UtcNow;
            CorrelationId = ThroughCorrelationId.CorrelationId;
        }

        /// <summary>
        /// The copy keeps Id, CompanyId, Purpose, both mode flags and the timeout. It gets a new
        /// StartTime, ThreadId and CorrelationId from the caller's context, and it does not carry
        /// over CompanyName, IsNetwork, CrmId or WaitersCount.
        /// </summary>
        public LockInfo CreateCopy()
        {
            return new LockInfo(Id,
                CompanyId,
                Purpose,
                IsWrite,
                IsLongLock,
                TimeSpan.FromMilliseconds(TimeoutMs));
        }
    }
}
