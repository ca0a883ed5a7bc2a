/*
 * Reports a company deletion task's outcome: two fill flags and a count of saved entities.
 */
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.ScheduledTask
{
    [DataContract]
    public class CompanyDeletionResult
    {
        /// <summary>
        /// These are public fields, not properties; DataContract serializes them the same way.
        /// </summary>
        [DataMember] public bool IsLoginEntriesFilled;
        [DataMember] public bool IsLegalEntitiesFilled;
        [DataMember] public int SavedEntitiesCount;
    }
}
