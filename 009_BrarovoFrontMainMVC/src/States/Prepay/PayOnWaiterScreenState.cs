/*
 * Shows the pay-on-waiter popup for an order, reusing PrepayView, and turns the popup's result
 * into an optional pair of payment type and amount. Enter creates the model first, because both
 * the view and the controller are built from it.
 */
using System;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Prepay;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.Prepay
{
    internal sealed class PayOnWaiterScreenState : PopupState<Pair<CashServer.Services.Data.IPaymentType, decimal>?>
    {
        private readonly IBaseOrderBuilder order;

        public PayOnWaiterScreenState(IBaseOrderBuilder order)
        {
            if (order == null) throw new ArgumentNullException("order");
            this.order = order;
        }

        public override View Enter(IPopup popup)
        {
            var model = AddDisposable(ViewState.ModelFactory.GetPayOnWaiter(order));
            var view = ViewState.GetView<PrepayView>(model);
            // Passes the Empty token from LockedObjectsTokenExtensions, because this state is
            // given no lock token of its own.
            AddDisposable(ViewState.ControllerFactory.GetPayOnWaiter(model, popup, LockedObjectsTokenExtensions.Empty));
            return view;
        }

        protected override Pair<CashServer.Services.Data.IPaymentType, decimal>? ConvertResult(object result)
        {
            // The as-cast to a nullable pair yields null for a null result and for any object that
            // is not a boxed pair of exactly these type arguments.
            return result as Pair<CashServer.Services.Data.IPaymentType, decimal>?;
        }
    }
}
