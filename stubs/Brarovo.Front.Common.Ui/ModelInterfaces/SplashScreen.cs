// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Controllers.Core.Interfaces;
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SplashScreen
{
    public interface IItemsWithOpenPriceConflictModel
    {
        bool Any();
        int Count();
        IEnumerable<object> OfType<T>();
    }
    public interface IPaymentScreenModel
    {
        bool IsPaymentEnabled { get; }
        IItemsWithOpenPriceConflictModel ItemsWithOpenPriceConflict { get; }
    }
    public class OrderEntryInfo { }
    public class PaymentScreenContext
    {
        public string ChequeAdditionalInfo { get; set; }
    }
}
