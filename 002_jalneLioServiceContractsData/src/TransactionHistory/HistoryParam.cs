/*
 * A named description parameter with string, decimal and currency slots; nothing limits it to one
 * slot.
 */
namespace jalneLio.Service.Contracts.Data.TransactionHistory
{
    public sealed class HistoryParam
    {
        public string Key { get; set; }
        public string StringValue { get; set; }
        public decimal DecimalValue { get; set; }
        public HistoryCurrencyValue CurrencyValue { get; set; }
    }
}
