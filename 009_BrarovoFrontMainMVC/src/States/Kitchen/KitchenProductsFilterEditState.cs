/*
 * Popup state for editing the kitchen product filter. The constructor requires the shared
 * all-products model. Enter derives a disposable filter model from it, registers a keyboard
 * controller that receives the popup, the filter model and the shared model, and returns the
 * filter view.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.Kitchen;
using System;

namespace Brarovo.Front.Main.MVC.States.Kitchen
{
    /// <summary>
    /// Состояние экрана фильтрации
    /// </summary>
    internal sealed class KitchenProductsFilterEditState : PopupState
    {
        private readonly IAllKitchenProductsModel allKitchenProducts;

        public KitchenProductsFilterEditState(IAllKitchenProductsModel allKitchenProducts)
        {
            // The shared model feeds both the filter model and the controller, so a null is
            // rejected at construction.
            if(allKitchenProducts == null)
                throw new ArgumentNullException(nameof(allKitchenProducts));

            this.allKitchenProducts = allKitchenProducts;
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            // The filter model is disposed with the popup, while the shared model it came from is
            // not.
            var kitchenProductsModel = AddDisposable(ViewState.ModelFactory.GetKitchenProductsFilterEdit(allKitchenProducts));

            RegisterKeyboardController(ViewState.ControllerFactory.GetKitchenProductsFilterEdit(popup, kitchenProductsModel, allKitchenProducts));

            return ViewState.GetView<KitchenProductsFilterEditView>(kitchenProductsModel);
        }
    }
}
