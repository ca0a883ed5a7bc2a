/*
 * Shows the cooked products list as a modal popup, but only when the cooked products controller
 * allows it. Entering builds the popup controller and view on the shared cooked products model and
 * tells the controller that the popup opened, and Exit tells it that the popup closed.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние для отображения списка приготовленной продукции в виде модального окна.
    /// </summary>
    internal sealed class CookedProductsPopupState : PopupState
    {
        public override bool BeforeEnter()
        {
            // The base checks run first, and the popup is refused when CanShowPopup is false.
            return base.BeforeEnter() && ViewState.ControllerFactory.CookedProducts.CanShowPopup;
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetCookedProductsPopup(ViewState.ModelFactory.CookedProducts, popup));
            // The open notification is sent once the popup controller exists and is paired with
            // the close notification in Exit.
            ViewState.ControllerFactory.CookedProducts.NotifyPopupOpened();
            return ViewState.GetView<CookedProductsView>(ViewState.ModelFactory.CookedProducts);
        }

        protected internal override void Exit(object result)
        {
            ViewState.ControllerFactory.CookedProducts.NotifyPopupClosed();
        }
    }
}
