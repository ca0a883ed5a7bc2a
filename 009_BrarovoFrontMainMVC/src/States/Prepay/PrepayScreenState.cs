/*
 * Popup state for order prepayment. Before it opens, it loads payment information for the order
 * using a copy of the builder and looks for an opened order with a problem prepayment. If that
 * order lies outside the current set and may be edited, the state tries to navigate to it instead
 * of opening. Enter creates the prepay model, selects the first payment method and wires the popup
 * controller with the cash register and lock token.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using Brarovo.CashServer.Data;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.Data;
using static Brarovo.Framework.Common.Tuples;
using Brarovo.Framework.Data;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Prepay;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.Prepay
{
    /// <summary>
    /// Состояние предоплаты
    /// </summary>
    internal sealed class PrepayScreenState : PopupState
    {
        private readonly IBaseOrderBuilder order;                           // Текущий заказ
        private readonly ILockedObjectsToken lockedObjectsToken;            // Токен блокировки для печати фискального чека
        /// <summary>
        /// Unlike the order and the token, this is not null-checked; it is passed to the popup
        /// controller as given.
        /// </summary>
        private readonly ICashRegister cashRegister; 
        /// <summary>
        /// This flag is passed to the prepayment model factory in Enter.
        /// </summary>
        private bool showGuestPrepays;

        public PrepayScreenState(IBaseOrderBuilder order, ICashRegister cashRegister, ILockedObjectsToken token, bool showGuestPrepays)
        {
            if (order == null)
                throw new ArgumentNullException(nameof(order));
            if (token == null)
                throw new ArgumentNullException(nameof(token));

            this.order = order;
            this.cashRegister = cashRegister;
            lockedObjectsToken = token;
            this.showGuestPrepays = showGuestPrepays;
        }
        
        /// <inheritdoc />
        public override bool BeforeEnter()
        {
            // When the base check refuses entry, no order data is loaded.
            if (!base.BeforeEnter())
                return false;            
            
            // A copy is built from ToBaseOrder so that the checks below work on it and not on the
            // builder the popup edits.
            var builderCopyForChecks = this.order.ToBaseOrder().CreateBuilder();

            var user = ViewState.ModelFactory.ActiveSession.CurrentUser;

            // This runs under a progress bar and uses the default cash register, not the
            // cashRegister field.
            var cashRegisterInfos = ViewState.ViewManager.ExecuteWithProgressBar(() => ViewState.Services.Orders.GetOrdersList(builderCopyForChecks, user, ViewState.Services.LocalDevices.DefaultCashRegister, false, lockedObjectsToken), 
                    PaymentPageLocalResources.OrderInfoUpdating);
            
            // The CompositeDisposable disposes every loaded result when the block exits, including
            // on the early returns inside it.
            using (var compositeDisposable = new CompositeDisposable(cashRegisterInfos))
            {
                // Each result is paired with its front entity, looked up by builder id, and with
                // its split info.
                var ordersPayment = new OrdersPaymentInfo(cashRegisterInfos
                    .Select(x => Pair(ViewState.Services.FrontEntities.Get<IBaseOrderEntity>(x.OrderBuilder.Id), x.OrderSplitInfo)));

                var orderWithProblemPrepay = ViewState.Services.Orders.
                    GetFirstOpenedProblemPrepayOrder(ordersPayment.CashRegisters.Select(cr => cr.Id), ordersPayment.Orders);
                // Only a problem order outside the current set is handled here. A null result, or
                // an order already among the current ones, leads to the final return true.
                if (orderWithProblemPrepay != null && !ordersPayment.Orders.Contains(orderWithProblemPrepay))
                {
                    // Заказ осиротел при разделении
                    if (!ViewState.Services.Orders.CanEditOrderWithFiscalizationError(orderWithProblemPrepay))
                        return true;

                    // TryGet is used, so the cash register may be null when no entity with the
                    // failed prepay id exists.
                    var orderCashRegister = ServiceFactory.Instance.ServerEntities
                        .TryGet<CashRegister>(orderWithProblemPrepay.CashRegisterIdPrepayFailed);

                    // Successful navigation returns false so the prepay popup is not opened. A
                    // failed attempt falls through and the popup opens.
                    if (ViewState.ControllerFactory.GetOrderOperations().TryNavigateToProblemPrepayOrder(
                        orderWithProblemPrepay, orderCashRegister, this.lockedObjectsToken))
                        return false;
                }
            }

            return true;
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            // Создаем модель экрана предоплаты
            var prepayModel = AddDisposable(ViewState.ModelFactory.GetPrepayment(order, showGuestPrepays));
            // Выбираем первый способ оплаты
            prepayModel.SelectedItem = prepayModel.Items.FirstOrDefault();

            // Создаем представление
            var view = ViewState.GetView<PrepayView>(prepayModel);

            // Создаем контроллер
            AddDisposable(ViewState.ControllerFactory.GetPrepayPopup(prepayModel, cashRegister, popup, lockedObjectsToken));

            // The view is created before the controller, and both share the same prepay model.
            return view;
        }
    }
}
