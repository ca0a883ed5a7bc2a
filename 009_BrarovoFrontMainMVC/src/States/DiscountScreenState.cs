/*
 * Shows the discount editing popup for an order and reports whether it was confirmed. The
 * constructor only checks and stores its arguments. Enter builds a discounts-edit model from them
 * and a popup controller that gets the model, the input events, the popup and the lock token. It
 * stops the "ShowDiscountPopup" telemetry activity and returns the view bound to the model. Model
 * and controller are both passed to AddDisposable, so they are released along with the state.
 */
using System;
using System.Diagnostics;
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Discount;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.LoyaltyActionsMenu;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class DiscountScreenState : PopupState<bool>
    {
        private readonly IOrderModel order;
        private readonly IDeliveryModel delivery;
        private readonly ILoyaltyModel loyalty;
        private readonly CashServer.Services.Data.LockInfo.ILockedObjectsToken lockedObjectsToken;
        private readonly DiscountsEditType discountsEditType;
        private readonly ISplitByDishInfo splitByDishInfo;
        private readonly Guid? guestId;
        private readonly PaymentSplitMode? paymentSplitMode;

        public DiscountScreenState(
            IOrderModel order,
            IDeliveryModel delivery,
            ILoyaltyModel loyalty,
            CashServer.Services.Data.LockInfo.ILockedObjectsToken token,
            DiscountsEditType discountsEditType,
            ISplitByDishInfo splitByDishInfo = null,
            Guid? guestId = null,
            PaymentSplitMode? paymentSplitMode = null)
        {
            // Only order and token are required; delivery, loyalty and the optional split, guest
            // and payment split arguments may be null and are passed on to the model factory
            // unchanged.
            if (order == null) throw new ArgumentNullException(nameof(order));
            if (token == null) throw new ArgumentNullException(nameof(token));

            this.order = order;
            this.delivery = delivery;
            this.loyalty = loyalty;
            lockedObjectsToken = token;
            this.discountsEditType = discountsEditType;
            this.splitByDishInfo = splitByDishInfo;
            this.guestId = guestId;
            this.paymentSplitMode = paymentSplitMode;
        }

        public override View Enter(IPopup popup)
        {
            var model = AddDisposable(ViewState.ModelFactory.GetDiscountsEdit(order, delivery, loyalty, discountsEditType, splitByDishInfo, guestId, paymentSplitMode));
            AddDisposable(ViewState.ControllerFactory.GetDiscountsPopup(model, InputEvents, popup, lockedObjectsToken));
            // The activity is closed with Ok status only after the model and controller have been
            // built, just before the view is returned.
            Telemetry.BrarovoActivity.StopActivityByName("ShowDiscountPopup", ActivityStatusCode.Ok, null);
            return ViewState.GetView<DiscountsView>(model);
        }

        /// <summary>
        /// Any result that is not an OK dialog result, such as cancel or null, becomes false.
        /// </summary>
        protected override bool ConvertResult(object result) => IsDialogResultOk(result);
    }
}
