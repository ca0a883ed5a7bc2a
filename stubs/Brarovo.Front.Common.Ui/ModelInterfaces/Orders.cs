// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders
{
    public interface IOrderEditFastFoodViewModel : IDisposable
    {
        IMenuModel Menu { get; }
        IOrderModel Order { get; }
        IProductSearchModel ProductSearch { get; }
    }
    public interface IOrderEditViewModel : IDisposable
    {
        IMenuModel Menu { get; }
        IOrderModel Order { get; }
        IProductSearchModel ProductSearch { get; }
    }
    public class OrderCancelInfo { }
}
