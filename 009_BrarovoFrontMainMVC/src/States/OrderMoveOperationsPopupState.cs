/*
 * Opens a popup of operations on an order, backed by a move-operations controller built from the
 * order and the lock token. Under one combination of settings it also adds a controller that binds
 * the order to a client card. The view is built directly on the order model.
 */
using System;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Экран выбора операций над заказом: перенос в другой заказ, перенос позиций в другой заказ, разделение заказа.
    /// </summary>
    internal sealed class OrderMoveOperationsPopupState : PopupState
    {
        private readonly IOrderModel order;
        private readonly ILockedObjectsToken lockedObjectsToken;

        public OrderMoveOperationsPopupState(IOrderModel order, ILockedObjectsToken token)
        {
            if (order == null)
            {
                throw new ArgumentNullException(nameof(order));
            }
            // The token is required here. ScreenState subclasses such as OrdersViewStateBase pass
            // null to their base.
            if (token == null)
            {
                throw new ArgumentNullException(nameof(token));
            }

            this.order = order;
            lockedObjectsToken = token;
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetOrderMoveOperationsPopup(popup, order, lockedObjectsToken));

            // The card binding controller is added only when all three conditions hold: the config
            // routine is FastFood, the order is not a fast-food order, and EntryCardMode is
            // EmployeesOnly. The routine is read from Services.Config here, whereas OrderEditState
            // reads it from GroupSettings.
            if (ViewState.Services.Config.Routine == Brarovo.CashServer.Services.Core.CashServerRoutine.FastFood &&
                !order.IsFastFoodOrder &&
                ViewState.ModelFactory.GroupSettings.EntryCardMode == EntryCardMode.EmployeesOnly)
            {
                AddDisposable(ViewState.ControllerFactory.GetOrderToClientCardBinding(order, lockedObjectsToken));
            }

            return ViewState.GetView<OrderMoveOperationsPopupView>(order);
        }
    }
}
