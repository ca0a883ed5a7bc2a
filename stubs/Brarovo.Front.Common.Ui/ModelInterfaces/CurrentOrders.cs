// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.Front.Common.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Controllers.Core.Interfaces;
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CurrentOrders
{
    public interface IBaseCurrentOrdersModel : IDisposable
    {
        string SearchString { get; set; }
    }
    public interface ICurrentClosedOrdersModel : IBaseCurrentOrdersModel
    {
        bool Contains(IClosedOrderBaseModel closedOrder);
    }
    public interface ICurrentDocumentsModel : IBaseCurrentOrdersModel { }
    public interface ICurrentOpenOrdersModel : IBaseCurrentOrdersModel { }
    public interface ICurrentPreliminaryOrdersModel : IBaseCurrentOrdersModel { }
}
