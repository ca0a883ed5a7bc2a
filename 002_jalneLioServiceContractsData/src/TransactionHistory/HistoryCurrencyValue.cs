/*
 * Pairs a decimal amount with its currency name, for use as a HistoryParam value.
 */
namespace jalneLio.Service.Contracts.Data.TransactionHistory
{
    public sealed class HistoryCurrencyValue
    {
        public decimal Value { get; set; }
        public string CurrencyName { get; set; }
    }
}
