/*
 * Result of marking organizations as deleted, listing CRM ids renamed and those that failed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class MarkOrganizationsAsDeletedResult
    {
        /// <summary>
        /// Starts both lists empty rather than null, including for protobuf, which creates
        /// instances through this constructor.
        /// </summary>
        public MarkOrganizationsAsDeletedResult() : this(new List<string>(), new List<string>())
        {
        }

        public MarkOrganizationsAsDeletedResult(List<string> renamedCrmIds, List<string> failedCrmIds)
        {
            RenamedCrmIds = renamedCrmIds;
            FailedCrmIds = failedCrmIds;
        }

        [DataMember]
        [ProtoMember(1, IsRequired = true)]
        public List<string> RenamedCrmIds { get; set; }

        [DataMember]
        [ProtoMember(2, IsRequired = true)]
        public List<string> FailedCrmIds { get; set; }
    }
}
