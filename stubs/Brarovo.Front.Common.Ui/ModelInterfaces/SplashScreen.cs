// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment;
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SplashScreen
{
    public interface IPaymentScreenModel : IDisposable
    {
        IReadOnlyDictionary<string, decimal> CurrencyRates { get; }
        bool IsPaymentEnabled { get; }
        IEnumerable<OrderEntryInfo> ItemsWithOpenPriceConflict { get; }
        IBaseOrder Order { get; }
        IBaseOrderBuilder OrderBuilder { get; }
        PaymentSplitMode? PaymentSplitMode { get; }
    }
    public class OrderEntryInfo
    {
        public string Name { get; set; }
    }
}
