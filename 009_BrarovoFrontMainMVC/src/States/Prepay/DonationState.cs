/*
 * Builds the popup for entering a donation against an order. The constructor stores the order
 * builder, cash register and lock token, and Enter turns them into three things: a donation model,
 * a PrepayView bound to that model, and a donation popup controller. The model and the controller
 * are both registered through AddDisposable, so their lifetime is tied to the state. This state
 * derives from the non-generic PopupState and defines no result conversion.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Prepay;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.Prepay
{
    /// <summary>
    /// Всплывающее окно внесения ввода благотворительного взноса.
    /// </summary>
    internal sealed class DonationState : PopupState
    {
        /// <summary>
        /// Заказ.
        /// </summary>
        private readonly IBaseOrderBuilder order;

        /// <summary>
        /// Кассовый аппарат.
        /// </summary>
        private readonly ICashRegister cashRegister;

        /// <summary>
        /// Объект, содержащий информацию о заблокированных для этого заказа объектах.
        /// </summary>
        private readonly ILockedObjectsToken lockedObjectsToken;

        #region Конструкторы
        public DonationState(IBaseOrderBuilder order, ICashRegister cashRegister, ILockedObjectsToken token)
        {
            // All three dependencies are required, and a null one fails construction at once
            // rather than later inside Enter.
            if (order == null) throw new ArgumentNullException("order");
            if (cashRegister == null) throw new ArgumentNullException("cashRegister");
            if (token == null) throw new ArgumentNullException("token");

            this.order = order;
            this.cashRegister = cashRegister;
            this.lockedObjectsToken = token;
        }
        #endregion
        
        public override View Enter(IPopup popup)
        {
            var model = AddDisposable(ViewState.ModelFactory.GetDonation(order));
            var view = ViewState.GetView<PrepayView>(model);
            // The controller is kept only through AddDisposable, and its return value is not
            // otherwise used.
            AddDisposable(ViewState.ControllerFactory.GetDonationPopup(model, cashRegister, popup, lockedObjectsToken));
            return view;
        }
    }
}
