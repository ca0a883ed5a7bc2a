/*
 * Represents one transaction history entry: a transaction type, a description format with
 * parameters, the time and the place.
 */
using System;

namespace jalneLio.Service.Contracts.Data.TransactionHistory
{
    public sealed class HistoryItem : ITransactionInfo
    {
        /// <summary>
        /// This holds a System.Type, not an enum value.
        /// </summary>
        public Type TransactionType { get; set; }
        public string DescriptionFormat { get; set; }
        public HistoryParam[] DescriptionParams { get; set; }
        public DateTime OperationTime { get; set; }
        public string Place { get; set; }
    }
}
