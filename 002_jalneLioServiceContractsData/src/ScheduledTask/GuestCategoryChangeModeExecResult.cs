/*
 * Records the creation date and specific login info id processed by the guest category change mode
 * task.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.ScheduledTask
{
    [DataContract]
    public class GuestCategoryChangeModeExecResult
    {
        /// <summary>
        /// The explicit Name fixes the wire key, so renaming the property does not change the
        /// payload.
        /// </summary>
        [DataMember(Name = "processedCreationDate")]
        public DateTime ProcessedCreationDate { get; set; }

        [DataMember(Name = "processedSpecificLoginInfoId")]
        public Guid ProcessedSpecificLoginInfoId { get; set; }
    }
}
