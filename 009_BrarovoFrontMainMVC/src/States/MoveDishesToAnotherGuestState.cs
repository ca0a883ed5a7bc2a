/*
 * Popup for moving dishes of an order to another guest. The constructor rejects a null order,
 * token, selected guest or excluded-guest collection. Enter builds the model from the order, the
 * new-order flag, the selected guest and the excluded guests, and gives the locked-objects token
 * only to the controller. The result is returned as an IMoveDishesToAnotherGuestResultsModel, or
 * null when the popup's result is of any other type.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.MoveDishesToAnotherGuest;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    public sealed class MoveDishesToAnotherGuestState : PopupState<IMoveDishesToAnotherGuestResultsModel>
    {
        private readonly IBaseOrderEntity order;
        /// <summary>
        /// The caller's token, passed only to the controller and never to the model.
        /// </summary>
        private readonly ILockedObjectsToken lockedObjectsToken;
        /// <summary>
        /// Stored without checks and passed to the model factory.
        /// </summary>
        private readonly bool canMoveGuestToNewOrder;
        private readonly IBaseOrderGuest selectedGuest;
        /// <summary>
        /// Must not be null, but an empty collection passes the check.
        /// </summary>
        private readonly IReadOnlyCollection<IBaseOrderGuest> excludedGuests;

        public MoveDishesToAnotherGuestState(IBaseOrderEntity order, ILockedObjectsToken token, bool canMoveGuestToNewOrder, IBaseOrderGuest selectedGuest,
            IReadOnlyCollection<IBaseOrderGuest> excludedGuests)
        {
            if (order == null)
                throw new ArgumentNullException(nameof(order));
            if (token == null)
                throw new ArgumentNullException(nameof(token));
            if (selectedGuest == null)
                throw new ArgumentNullException(nameof(selectedGuest));
            if (excludedGuests == null)
                throw new ArgumentNullException(nameof(excludedGuests));

            this.order = order;
            this.lockedObjectsToken = token;
            this.canMoveGuestToNewOrder = canMoveGuestToNewOrder;
            this.selectedGuest = selectedGuest;
            this.excludedGuests = excludedGuests;
        }

        public override View Enter(IPopup popup)
        {
            var model = AddDisposable(ViewState.ModelFactory.GetMoveDishesToAnotherGuestModel(order, canMoveGuestToNewOrder, selectedGuest, excludedGuests));
            AddDisposable(ViewState.ControllerFactory.GetMoveDishesToAnotherGuest(model, popup, lockedObjectsToken));
            return ViewState.GetView<MoveDishesToAnotherGuestView>(model);
        }

        protected override IMoveDishesToAnotherGuestResultsModel ConvertResult(object result)
        {
            // The as cast turns a result of any other type, and a null result, into null.
            return result as IMoveDishesToAnotherGuestResultsModel;
        }
    }
}
