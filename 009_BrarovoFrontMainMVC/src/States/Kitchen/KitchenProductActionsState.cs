/*
 * Popup state offering action buttons for a kitchen item. It can be built either for a single
 * order item or for a group of items. Both constructors reject null arguments, keep the kitchen
 * screen controller, and build an IKitchenProductActionModel through the matching GetProductAction
 * overload. Enter registers a keyboard controller that receives the popup, the action model and
 * the screen controller, then returns the view for the action model.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces.Kitchen;
using Brarovo.Front.Views.Kitchen;
using System;

namespace Brarovo.Front.Main.MVC.States.Kitchen
{
    /// <summary>
    /// Состояние экрана кнопок действий блюда кухни
    /// </summary>
    internal sealed class KitchenProductActionsState : PopupState
    {
        /// <summary>
        /// This model is built in the constructor and is never passed to AddDisposable.
        /// </summary>
        private readonly IKitchenProductActionModel productActionModel;
        /// <summary>
        /// The state only stores this controller and forwards it to the keyboard controller in
        /// Enter.
        /// </summary>
        private readonly IKitchenScreenController kitchenScreenController;

        /// <summary>
        /// This overload is for a single order item. All arguments are checked before any model is
        /// created, so a null argument leaves no model behind.
        /// </summary>
        public KitchenProductActionsState(IAllKitchenProductsModel allKitchenProductsModel, IKitchenOrderItemModel productModel, IKitchenScreenController kitchenScreenController)
        {
            if (productModel == null)
                throw new ArgumentNullException(nameof(productModel));
            if (allKitchenProductsModel == null)
                throw new ArgumentNullException(nameof(allKitchenProductsModel));
            if (kitchenScreenController == null)
                throw new ArgumentNullException(nameof(kitchenScreenController));

            this.kitchenScreenController = kitchenScreenController;

            productActionModel = ViewState.ModelFactory.GetProductAction(allKitchenProductsModel, productModel);
        }
        
        /// <summary>
        /// This overload is for a group of items. It follows the same checks and differs only in
        /// the GetProductAction overload it calls.
        /// </summary>
        public KitchenProductActionsState(IAllKitchenProductsModel allKitchenProductsModel, IKitchenItemsGroupModel serveModel, IKitchenScreenController kitchenScreenController)
        {
            if (serveModel == null)
                throw new ArgumentNullException(nameof(serveModel));
            if (allKitchenProductsModel == null)
                throw new ArgumentNullException(nameof(allKitchenProductsModel));
            if (kitchenScreenController == null)
                throw new ArgumentNullException(nameof(kitchenScreenController));

            this.kitchenScreenController = kitchenScreenController;
            productActionModel = ViewState.ModelFactory.GetProductAction(allKitchenProductsModel, serveModel);
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            // The view and the keyboard controller share one action model, so actions triggered
            // from the keyboard are reflected in the view.
            RegisterKeyboardController(ViewState.ControllerFactory.GetKitchenProductActions(popup, productActionModel, kitchenScreenController));
            return ViewState.GetView<KitchenProductActionsView>(productActionModel);
        }
    }
}
