// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Data;
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment
{
    public interface IClosedOrderPaymentItemModel
    {
        decimal Sum { get; }
        IPaymentType Type { get; }
    }
    public interface IEditClosedOrderPaymentsModel : IDisposable
    {
        IEnumerable<IClosedOrderPaymentItemModel> PaymentItems { get; }
    }
}
