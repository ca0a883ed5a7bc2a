/*
 * Kitchen screen that shows products grouped by serving. It fills the hooks of
 * KitchenProductsStateBase with the ByServes screen kind, a by-serve model, a serves navigation
 * keyboard controller and the column-based screen controller that the by-order screen also uses.
 * The base class decides when each hook runs.
 */
using Brarovo.CashServer.Services.Data.Kitchen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.Kitchen;
using Brarovo.Front.Views.Kitchen;

namespace Brarovo.Front.Main.MVC.States.Kitchen
{
    /// <summary>
    /// Состояние экрана отображения продуктов кухни, упорядоченных по сервировкам
    /// </summary>
    internal sealed class KitchenProductsByServeState : KitchenProductsStateBase<KitchenProductsByServeView, IKitchenProductsByColumnsModel>
    {
        /// <inheritdoc />
        protected override KitchenProductsScreen ScreenKind => KitchenProductsScreen.ByServes;

        /// <inheritdoc />
        protected override IKitchenProductsByColumnsModel CreateModel(IAllKitchenProductsModel allKitchenProductsModel)
        {
            // The by-serve model is exposed as IKitchenProductsByColumnsModel, which lets it share
            // the column controller with the by-order screen.
            return ViewState.ModelFactory.GetKitchenProductsByServe(allKitchenProductsModel);
        }

        /// <inheritdoc />
        protected override IKeyboardController CreateKeyboardController(IKitchenProductsByColumnsModel model,
                                                                        IKitchenScreenController kitchenScreenController)
        {
            // This navigation controller differs from the by-order screen's, even though the model
            // type is the same.
            return ViewState.ControllerFactory.GetKitchenServesNavigation(model, kitchenScreenController);
        }

        /// <inheritdoc />
        protected override IKitchenScreenController CreateController(IKitchenProductsByColumnsModel model)
        {
            // This is the same factory call as the by-order screen, so the two screens differ only
            // in model content, navigation and view.
            return ViewState.ControllerFactory.GetKitchenProductsByColumns(model);
        }
    }
}
