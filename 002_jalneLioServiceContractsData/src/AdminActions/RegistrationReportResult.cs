/*
 * Result of a registration report, listing the CRM ids reported and those that failed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class RegistrationReportResult
    {
        /// <summary>
        /// Starts both lists empty rather than null, so readers can enumerate them without a null
        /// check.
        /// </summary>
        public RegistrationReportResult() : this(new List<string>(), new List<string>())
        {
        }

        /// <summary>
        /// Stores the given lists as they are, with no copying or null check.
        /// </summary>
        public RegistrationReportResult(IList<string> reportedCrmIds, IList<string> failedCrmIds)
        {
            ReportedCrmIds = reportedCrmIds;
            FailedCrmIds = failedCrmIds;
        }

        [DataMember]
        [ProtoMember(1, IsRequired = true)]
        public IList<string> ReportedCrmIds { get; set; }

        [DataMember]
        [ProtoMember(2, IsRequired = true)]
        public IList<string> FailedCrmIds { get; set; }
    }
}
