// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders
{
    public interface IOrderEditFastFoodViewModel { }
    public interface IOrderEditViewModel { }
    public class OrderCancelInfo { }
}
