/*
 * Shows a popup for editing a customer and returns the customer with discount card info when the
 * user confirms. Enter builds the edit model with the personal data settings read at construction.
 * It then attaches a host edit controller and an edit controller that also gets the popup and
 * input events. ConvertResult returns null unless the result is OK.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Discounts;
using Brarovo.CashServer.Services.Discounts;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class CustomerEditState : PopupState<CustomerWithDiscountCardInfo>
    {
        private readonly ICustomerEntity customer;
        private ICustomerEditModel model;
        private readonly PersonalDataProcessingSettings settings;


        public CustomerEditState(ICustomerEntity customer)
        {
            if (customer == null)
                throw new ArgumentNullException(nameof(customer));

            this.customer = customer;
            settings = CashServer.Data.FrontCorporatedProperties.Instance.PersonalDataProcessingSettings;
        }

        public override View Enter(IPopup loopItemControl)
        {
            model = AddDisposable(ViewState.ModelFactory.GetCustomerEdit(customer, settings));
            AddDisposable(ViewState.ControllerFactory.GetCustomerHostEdit(model));
            AddDisposable(ViewState.ControllerFactory.GetCustomerEdit(model, loopItemControl, InputEvents));
            return ViewState.GetView<CustomerEditView>(model);
        }

        protected override CustomerWithDiscountCardInfo ConvertResult(object result)
        {
            if (!IsDialogResultOk(result))
                return null;

            // The result is built new from the model's current base customer, card info, type and
            // price category, so edits made in the popup carry through.
            return new CustomerWithDiscountCardInfo(model.Customer.BaseCustomer, model.Customer.CardInfo,
                model.Type, model.PriceCategory);
        }
    }

}
