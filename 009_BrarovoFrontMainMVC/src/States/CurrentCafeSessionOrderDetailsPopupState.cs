/*
 * Shows the details of one open order of the current cafe session in a popup, picked by the order
 * id given to the constructor. Enter creates the details controller without arguments and a
 * details model for that id, registers both through AddDisposable, and builds the view on the
 * model.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CurrentCafeSessionOrders;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние подробностей открытого заказа для <see cref="CurrentCafeSessionOrderDetailsPopupView"/> 
    /// и <see cref="Brarovo.Front.Controllers.Interfaces.ICurrentCafeSessionOrderDetailsController"/>
    /// </summary>
    internal sealed class CurrentCafeSessionOrderDetailsPopupState : PopupState
    {
        private Guid orderId;

        public CurrentCafeSessionOrderDetailsPopupState(Guid orderId)
        {
            this.orderId = orderId;
        }

        public override View Enter(IPopup popup)
        {
            // The controller is created before the model and receives neither the model nor the
            // popup.
            AddDisposable(ViewState.ControllerFactory.GetCurrentCafeSessionOrderDetails());
            return ViewState.GetView<CurrentCafeSessionOrderDetailsPopupView>(
                AddDisposable(ViewState.ModelFactory.GetCurrentCafeSessionOrderDetailsModel(orderId)));
        }
    }
}
