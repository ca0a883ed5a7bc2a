/*
 * Kitchen screen that shows products grouped by order. It fills the hooks of
 * KitchenProductsStateBase with the ByOrders screen kind, a by-order model, an orders navigation
 * keyboard controller and a column-based screen controller. The base class calls these hooks
 * during Enter, and saves the screen kind as the default screen after entry.
 */
using Brarovo.CashServer.Services.Data.Kitchen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.Kitchen;
using Brarovo.Front.Views.Kitchen;

namespace Brarovo.Front.Main.MVC.States.Kitchen
{
    /// <summary>
    /// Состояние экрана отображения продуктов кухни, упорядоченных по заказам
    /// </summary>
    internal sealed class KitchenProductsByOrderState : KitchenProductsStateBase<KitchenProductsByOrderView, IKitchenProductsByColumnsModel>
    {
        /// <inheritdoc />
        protected override KitchenProductsScreen ScreenKind => KitchenProductsScreen.ByOrders;

        /// <inheritdoc />
        protected override IKitchenProductsByColumnsModel CreateModel(IAllKitchenProductsModel allKitchenProductsModel)
        {
            // The model is built on top of the shared all-products model that the base class
            // acquired before entry.
            return ViewState.ModelFactory.GetKitchenProductsByOrder(allKitchenProductsModel);
        }

        /// <inheritdoc />
        protected override IKeyboardController CreateKeyboardController(IKitchenProductsByColumnsModel model,
                                                                        IKitchenScreenController kitchenScreenController)
        {
            // The base class passes in the controller returned by CreateController, so navigation
            // can drive the screen controller.
            return ViewState.ControllerFactory.GetKitchenOrdersNavigation(model, kitchenScreenController);
        }

        /// <inheritdoc />
        protected override IKitchenScreenController CreateController(IKitchenProductsByColumnsModel model)
        {
            // The same column-based controller factory serves the by-serve screen, because both
            // use IKitchenProductsByColumnsModel.
            return ViewState.ControllerFactory.GetKitchenProductsByColumns(model);
        }
    }
}
