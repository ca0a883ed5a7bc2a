/*
 * Kitchen screen that shows products grouped by status. It fills the hooks of
 * KitchenProductsStateBase with a by-status model, a status navigation keyboard controller and a
 * by-status screen controller. The base class runs these hooks during Enter, in the order model,
 * controller, keyboard controller.
 */
using Brarovo.CashServer.Services.Data.Kitchen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.Kitchen;
using Brarovo.Front.Views.Kitchen;

namespace Brarovo.Front.Main.MVC.States.Kitchen
{
    /// <summary>
    /// Состояние экрана продуктов кухни, упорядоченных по статусам
    /// </summary>
    internal sealed class KitchenProductsByStatusState : KitchenProductsStateBase<KitchenProductsByStatusView, IKitchenProductsByStatusModel>
    {
        /// <inheritdoc />
        protected override KitchenProductsScreen ScreenKind => KitchenProductsScreen.ByProducts;

        /// <inheritdoc />
        protected override IKitchenProductsByStatusModel CreateModel(IAllKitchenProductsModel allKitchenProductsModel)
        {
            // The model is built from the shared all-products model, which the base class acquires
            // before entry and releases through the state's disposables.
            return ViewState.ModelFactory.GetKitchenProductsByStatus(allKitchenProductsModel);
        }

        /// <inheritdoc />
        protected override IKeyboardController CreateKeyboardController(IKitchenProductsByStatusModel model,
                                                                        IKitchenScreenController kitchenScreenController)
        {
            // The keyboard controller gets both the model and the screen controller created just
            // before it.
            return ViewState.ControllerFactory.GetKitchenProductsByStatusNavigation(model, kitchenScreenController);
        }

        /// <inheritdoc />
        protected override IKitchenScreenController CreateController(IKitchenProductsByStatusModel model)
        {
            // The base class registers the returned controller with AddDisposable, so its lifetime
            // follows the state.
            return ViewState.ControllerFactory.GetKitchenProductsByStatus(model);
        }
    }
}
