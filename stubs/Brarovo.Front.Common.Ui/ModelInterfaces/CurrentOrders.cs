// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CurrentOrders
{
    public interface IBaseCurrentOrdersModel { }
    public interface ICurrentClosedOrdersModel
    {
        bool Contains(IClosedOrderBaseModel closedOrder);
    }
    public interface ICurrentDocumentsModel { }
    public interface ICurrentOpenOrdersModel { }
    public interface ICurrentPreliminaryOrdersModel { }
}
