/*
 * Schedule definition for one job, carried by both DataContract and protobuf, and built either
 * empty or through the all-members constructor. It holds an integer Interval and a cron string
 * side by side, alongside a ScheduleType. It also has retry counts, job data as JSON text, a
 * readable cron description and a timeout kept as a string.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class JobSchedule
    {
        /// <summary>
        /// Leaves Id as Guid.Empty, strings null and RepeatCount null; deserializers fill members
        /// afterwards.
        /// </summary>
        public JobSchedule()
        {
        }

        /// <summary>
        /// Assigns all twelve members one to one, with no validation or parsing.
        /// </summary>
        public JobSchedule(Guid id, string name, string type, bool isEnabled, int interval, string hangfireCron, int? repeatCount, int refireCount, string dataJson, JobScheduleType scheduleType, string cronDescription, string timeout)
        {
            Id = id;
            Name = name;
            Type = type;
            IsEnabled = isEnabled;
            Interval = interval;
            HangfireCron = hangfireCron;
            RepeatCount = repeatCount;
            RefireCount = refireCount;
            DataJson = dataJson;
            ScheduleType = scheduleType;
            CronDescription = cronDescription;
            Timeout = timeout;
        }

        /// <summary>
        /// Protobuf tags 1–12 identify members on the wire. Renumbering or reusing a tag breaks
        /// compatibility with data or peers using the current numbers.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public string Type { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool IsEnabled { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public int Interval { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public string HangfireCron { get; set; }

        /// <summary>
        /// Nullable, so an unset count stays distinct from 0.
        /// </summary>
        [ProtoMember(7)]
        [DataMember]
        public int? RepeatCount { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public int RefireCount { get; set; }

        /// <summary>
        /// Raw JSON text; nothing here parses or validates it.
        /// </summary>
        [ProtoMember(9)]
        [DataMember]
        public string DataJson { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public JobScheduleType ScheduleType { get; set; }

        /// <summary>
        /// IsRequired = false matches the DataMember default, so a missing description deserializes
        /// as null.
        /// </summary>
        [ProtoMember(11)]
        [DataMember(IsRequired = false)]
        public string CronDescription { get; set; }

        /// <summary>
        /// A plain string rather than a TimeSpan; any format rules belong to the code that reads
        /// it.
        /// </summary>
        [ProtoMember(12)]
        [DataMember(IsRequired = false)]
        public string Timeout { get; set; }
    }
}
