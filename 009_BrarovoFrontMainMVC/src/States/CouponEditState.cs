/*
 * Opens a popup for editing coupons on an order through the loyalty model. The constructor
 * requires the order and the loyalty model but accepts a null lock token. Enter creates the coupon
 * edit model from both and gives the controller the model, input events, popup and token. It then
 * returns the view on that model.
 */
using System;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.LoyaltyActionsMenu;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class CouponEditState : PopupState
    {
        private readonly IOrderModel order;
        private readonly ILoyaltyModel loyalty;
        /// <summary>
        /// A token of locked objects, handed to the controller as received; it is not null-checked.
        /// </summary>
        private readonly ILockedObjectsToken lockedObjectsToken;

        public CouponEditState(IOrderModel order, ILoyaltyModel loyalty, ILockedObjectsToken token)
        {
            if (order == null)
                throw new ArgumentNullException(nameof(order));
            if (loyalty == null)
                throw new ArgumentNullException(nameof(loyalty));

            this.order = order;
            this.loyalty = loyalty;
            lockedObjectsToken = token;
        }

        public override View Enter(IPopup popup)
        {
            var model = AddDisposable(ViewState.ModelFactory.GetCouponEditModel(order, loyalty));
            AddDisposable(ViewState.ControllerFactory.GetCouponEdit(model, InputEvents, popup, lockedObjectsToken));
            return ViewState.GetView<CouponEditView>(model);
        }
    }
}
