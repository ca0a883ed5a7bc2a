// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System;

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
