/*
 * Opens a popup listing orders for the waiter's selected slot group: it creates the model and
 * controller, registers both for disposal, and returns the view bound to the model.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class WaiterOrdersPopupState : PopupState
    {
        public WaiterOrdersPopupState()
        { }

        public override View Enter(IPopup popup)
        {
            var model = AddDisposable(ModelFactory.GetWaiterSelectedSlotGroupOrders());

            AddDisposable(ControllerFactory.GetWaiterOrdersPopup(model, popup));

            return GetView<WaiterOrdersPopupView>(model);
        }
    }
}
