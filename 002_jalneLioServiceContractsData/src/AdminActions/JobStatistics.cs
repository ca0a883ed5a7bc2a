/*
 * Two optional timestamps, either of which may be null, serialized only through DataContract with
 * no protobuf contract.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    public class JobStatistics
    {
        [DataMember]
        public DateTime? LastPeriodicExecutionTime { get; set; }

        [DataMember]
        public DateTime? LastRecalculateExecutionTime { get; set; }
    }
}
