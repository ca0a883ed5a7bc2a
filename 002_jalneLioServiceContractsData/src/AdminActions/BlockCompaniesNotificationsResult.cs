/*
 * Outcome of blocking notifications for a batch of companies, identified by short ids and split
 * into those blocked and those that failed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class BlockCompaniesNotificationsResult
    {
        /// <summary>
        /// Starts both lists empty, so a fresh or deserialized result never begins with null lists.
        /// </summary>
        public BlockCompaniesNotificationsResult() : this(new List<short>(), new List<short>())
        {
        }

        /// <summary>
        /// Stores the given lists as they are, not copies, so callers should not keep mutating
        /// them.
        /// </summary>
        public BlockCompaniesNotificationsResult(List<short> blockedCompanyIds, List<short> failedCompanyIds)
        {
            BlockedCompanyIds = blockedCompanyIds;
            FailedCompanyIds = failedCompanyIds;
        }

        [DataMember]
        [ProtoMember(1, IsRequired = true)]
        public List<short> BlockedCompanyIds { get; set; }

        [DataMember]
        [ProtoMember(2, IsRequired = true)]
        public List<short> FailedCompanyIds { get; set; }
    }
}
