/*
 * Opens the preliminary payment popup for a delivery. Enter builds a preliminary-payment model
 * from four inputs: the delivery's order builder, the additional payment data, the organization
 * details and the guest-prepay flag. It then refreshes the model, preselects an item, and binds a
 * PrepayView and a controller that receives the lock token and the cash register. The popup result
 * is reduced to a bool by IsDialogResultOk.
 */
using System;
using System.Linq;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Prepay;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States.Prepay
{
    /// <summary>
    /// Вкладка предварительного расчета заказа.
    /// </summary>
    internal sealed class PreliminaryPaymentScreenState : PopupState<bool>
    {
        #region Поля

        private readonly IDeliveryModel delivery;

        private readonly IPaymentItem selectedItem;

        private readonly DeliveryAdditionalPaymentData deliveryAdditionalPaymentData;

        private readonly ILockedObjectsToken lockedObjectsToken;

        private readonly ICashRegister cashRegister;
        
        private readonly OrganizationDetailsInfo organizationDetailsInfo;

        private bool showGuestPrepays;

        #endregion

        public PreliminaryPaymentScreenState(
            IDeliveryModel delivery,
            IPaymentItem selectedItem,
            ILockedObjectsToken token,
            DeliveryAdditionalPaymentData deliveryAdditionalPaymentData,
            ICashRegister cashRegister,
            OrganizationDetailsInfo organizationDetailsInfo,
            bool showGuestPrepays)
        {
            // Only delivery and token are checked. selectedItem, the additional payment data, the
            // cash register and the organization details may be null and are passed on as they
            // are.
            if (delivery == null) throw new ArgumentNullException("delivery");
            if (token == null) throw new ArgumentNullException("token");

            this.delivery = delivery;
            this.selectedItem = selectedItem;
            this.deliveryAdditionalPaymentData = deliveryAdditionalPaymentData;
            this.cashRegister = cashRegister;
            this.organizationDetailsInfo = organizationDetailsInfo;
            this.lockedObjectsToken = token;
            this.showGuestPrepays = showGuestPrepays;
        }

        public override View Enter(IPopup popup)
        {
            var model = AddDisposable(
                ViewState.ModelFactory.GetPreliminaryPayment(
                    delivery.Builder,
                    deliveryAdditionalPaymentData,
                    organizationDetailsInfo,
                    showGuestPrepays));
            
            // Update runs before SelectedItem is assigned, so the selection is looked up in Items
            // as they stand after the update.
            model.Update(enableNotifications: true);

            // With no selectedItem, the first item is chosen. Otherwise the item with the same Id
            // is chosen; for example, Id 7 picks the model item whose Id is 7. No match, or an
            // empty list, leaves SelectedItem at the default value returned by FirstOrDefault.
            model.SelectedItem = selectedItem == null
                ? model.Items.FirstOrDefault()
                : model.Items.FirstOrDefault(i => i.Id == selectedItem.Id);

            var view = ViewState.GetView<PrepayView>(model);

            AddDisposable(ViewState.ControllerFactory.GetPreliminaryPaymentPopup(model, popup, lockedObjectsToken, cashRegister));

            return view;
        }

        protected override bool ConvertResult(object result)
        {
            return IsDialogResultOk(result);
        }
    }
}
