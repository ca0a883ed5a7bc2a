/*
 * Popup state that lists the items of future orders. It opens only if a license connection for
 * module 1200 can be obtained, and entering resets the new-items flag.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.Kitchen;

namespace Brarovo.Front.Main.MVC.States.Kitchen
{
    /// <summary>
    /// Состояние экрана всплывающего окна с блюдами фоновых заказов
    /// </summary>
    internal sealed class KitchenFutureOrdersItemsState : PopupState
    {
        private readonly IKitchenFutureOrdersItemsModel model;

        public KitchenFutureOrdersItemsState(IKitchenFutureOrdersItemsModel model)
        {
            // This constructor does not check the model for null.
            this.model = model;
        }

        /// <inheritdoc />
        public override bool BeforeEnter()
        {
            // When the lookup returns null, BeforeEnter returns false and the popup is not
            // entered.
            var licenseConnection = ViewState.ViewManager.TryGetLicenseConnection(true, 1200);

            if (licenseConnection == null)
                return false;

            // The connection is held in the disposables for as long as the state lives.
            AddDisposable(licenseConnection);
            return true;
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            RegisterKeyboardController(ViewState.ControllerFactory.GetKitchenFutureOrdersItems(popup));
            // The flag on the shared FutureDeliveries model is cleared on every entry, before the
            // view is created.
            ViewState.ModelFactory.FutureDeliveries.IsHasNewFutureOrdersItems = false;
            return ViewState.GetView<KitchenFutureOrdersItemsView>(model);
        }
    }
}
