/*
 * Reports the outcome of a bulk operation as counts of total, succeeded, failed and skipped items,
 * with an optional map from key to error message and an in-progress flag. The static Fail and
 * Success helpers build results where every item counts as failed or as succeeded. AddError
 * creates the error map only on its first call.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Guests
{
    [DataContract]
    [ProtoContract]
    public class BulkOperationResult
    {
        [DataMember(IsRequired = true, Name = "total")]
        [ProtoMember(1, IsRequired = true)]
        public int Total { get; set; }

        [DataMember(IsRequired = true, Name = "succeeded")]
        [ProtoMember(2, IsRequired = true)]
        public int Succeeded { get; set; }

        [DataMember(IsRequired = true, Name = "failed")]
        [ProtoMember(3, IsRequired = true)]
        public int Failed { get; set; }

        [DataMember(IsRequired = false, Name = "skipped")]
        [ProtoMember(4, IsRequired = false)]
        public int Skipped { get; set; }

        /// <summary>
        /// Stays null until AddError is first called, so readers must handle a missing map.
        /// </summary>
        [DataMember(IsRequired = false, Name = "errors")]
        [ProtoMember(5, IsRequired = false)]
        public Dictionary<string, string> Errors { get; set; }

        [DataMember(IsRequired = false, Name = "operationIsInProgress")]
        [ProtoMember(6, IsRequired = false)]
        public bool OperationIsInProgress { get; set; }

        /// <summary>
        /// Fail(5) gives Total 5 and Failed 5, with Succeeded and Skipped left at 0.
        /// </summary>
        public static BulkOperationResult Fail(int count)
        {
            return new BulkOperationResult
                   {
                       Total = count,
                       Failed = count
                   };
        }

        /// <summary>
        /// Success(3) gives Total 3 and Succeeded 3, with Failed and Skipped left at 0.
        /// </summary>
        public static BulkOperationResult Success(int count)
        {
            return new BulkOperationResult
                   {
                       Total = count,
                       Succeeded = count
                   };
        }

        /// <summary>
        /// Uses the indexer instead of Add, so a repeated key replaces the earlier message rather
        /// than throwing.
        /// </summary>
        public void AddError(string key, string value)
        {
            Errors ??= new Dictionary<string, string>();
            Errors[key] = value;
        }

        /// <summary>
        /// Errors and OperationIsInProgress are left out of this text.
        /// </summary>
        public override string ToString()
        {
            return $"Total: {Total}, Succeeded: {Succeeded}, Failed: {Failed}, Skipped: {Skipped}";
        }
    }
}
