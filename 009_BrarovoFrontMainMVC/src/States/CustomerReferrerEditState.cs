/*
 * Opens a popup for editing a customer's referrer through the loyalty model and reports whether
 * the user confirmed. None of the constructor arguments is null-checked. Enter creates the model
 * from the loyalty model and the customer's authorization data. The existing referrer info goes
 * only to the controller, along with the popup, and ConvertResult returns true only for an OK
 * dialog result.
 */
using Brarovo.CashServer.Services.Data.BraratroCard51;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.LoyaltyActionsMenu;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class CustomerReferrerEditState : PopupState<bool>
    {
        private readonly AuthorizationData customerAuthData;
        private readonly ILoyaltyModel loyalty;
        /// <summary>
        /// The referrer info the caller already has; it is given to the controller and not to the
        /// model.
        /// </summary>
        private readonly CustomerReferrerInfo existingCustomerReferrer;

        public CustomerReferrerEditState(AuthorizationData customerAuthData, ILoyaltyModel loyalty, CustomerReferrerInfo existingCustomerReferrer)
        {
            this.customerAuthData = customerAuthData;
            this.loyalty = loyalty;
            this.existingCustomerReferrer = existingCustomerReferrer;
        }

        public override View Enter(IPopup popup)
        {
            var model = AddDisposable(ViewState.ModelFactory.GetCustomerReferrerEditModel(loyalty, customerAuthData));
            AddDisposable(ViewState.ControllerFactory.GetCustomerReferrerEdit(model, popup, existingCustomerReferrer));
            return ViewState.GetView<CustomerReferrerEditView>(model);
        }

        protected override bool ConvertResult(object result)
        {
            return IsDialogResultOk(result);
        }
    }
}
