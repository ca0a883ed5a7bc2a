// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen
{
    public interface IAllKitchenProductsModel { }
    public interface ICookingTimeModeNotificationModel { }
    public interface IKitchenFutureOrdersItemsModel { }
    public interface IKitchenItemNotificationModel
    {
        bool IsAdded { get; }
        bool IsModifier { get; }
        bool IsProduct { get; }
    }
    public interface IKitchenItemsGroupModel { }
    public interface IKitchenOrderItemModel { }
    public interface IKitchenProductActionModel { }
    public interface IKitchenProductsByColumnsModel : IKitchenProductsBaseModel { }
    public interface IKitchenProductsByProductsModel : IKitchenProductsBaseModel { }
    public interface IKitchenProductsByStatusModel : IKitchenProductsBaseModel { }
}
