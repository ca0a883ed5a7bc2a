/*
 * Kitchen screen that shows products grouped by dish. It fills the hooks of
 * KitchenProductsStateBase with the ByProducts screen kind, a by-products model, a products
 * navigation keyboard controller and a by-products screen controller. The base class calls the
 * hooks during Enter and saves the screen kind as the default screen.
 */
using Brarovo.CashServer.Services.Data.Kitchen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.Kitchen;
using Brarovo.Front.Views.Kitchen;

namespace Brarovo.Front.Main.MVC.States.Kitchen
{
    /// <summary>
    /// Состояние экрана продуктов кухни, упорядоченных по блюдам
    /// </summary>
    internal sealed class KitchenProductsByProductsState : KitchenProductsStateBase<KitchenProductsByProductsView, IKitchenProductsByProductsModel>
    {
        /// <inheritdoc />
        protected override KitchenProductsScreen ScreenKind => KitchenProductsScreen.ByProducts;

        /// <inheritdoc />
        protected override IKitchenProductsByProductsModel CreateModel(IAllKitchenProductsModel allKitchenProductsModel)
        {
            // The model wraps the shared all-products model that the base class acquired in
            // BeforeEnterOverride.
            return ViewState.ModelFactory.GetKitchenProductsByProducts(allKitchenProductsModel);
        }

        /// <inheritdoc />
        protected override IKeyboardController CreateKeyboardController(IKitchenProductsByProductsModel model,
                                                                        IKitchenScreenController kitchenScreenController)
        {
            // The keyboard controller receives the screen controller created just before it in the
            // base class's Enter.
            return ViewState.ControllerFactory.GetKitchenProductsNavigation(model, kitchenScreenController);
        }

        /// <inheritdoc />
        protected override IKitchenScreenController CreateController(IKitchenProductsByProductsModel model)
        {
            // This screen controller is disposed along with the state, because the base class
            // registers it with AddDisposable.
            return ViewState.ControllerFactory.GetKitchenProductsByProducts(model);
        }
    }
}
