/*
 * Shows a popup for editing a customer's counteragent details. The constructor builds a customer
 * model from the entity and the personal-data processing settings. Enter builds the edit model and
 * its controller on top of that customer model. On an OK result, ConvertResult copies the edited
 * fields into an OrganizationDetailsInfo.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Экран редактирования контрагента
    /// </summary>
    internal sealed class OrganizationDetailsEditState : PopupState<OrganizationDetailsInfo>
    {
        private readonly ICustomerModel customerModel;
        /// <summary>
        /// Set in each Enter. ConvertResult reads it, so a result is built only after Enter has
        /// run.
        /// </summary>
        private IOrganizationDetailsEditModel model;
        private readonly bool canShowCustomersButton;

        public OrganizationDetailsEditState(ICustomerEntity baseCustomer, bool canShowCustomersButton)
        {
            if (baseCustomer == null)
            {
                throw new ArgumentNullException(nameof(baseCustomer));
            }

            this.canShowCustomersButton = canShowCustomersButton;
            // Built once per state in the constructor and registered for disposal, whereas the
            // edit model is built in Enter.
            customerModel = AddDisposable(ViewState.ModelFactory.CreateCustomerModel(baseCustomer, ViewState.Services.Config.CorporatedProps.PersonalDataProcessingSettings));
        }

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ViewState.ModelFactory.GetOrganizationDetailsView(customerModel, canShowCustomersButton));
            AddDisposable(ViewState.ControllerFactory.GetOrganizationDetails(model, popup));

            return ViewState.GetView<OrganizationDetailsEditView>(model);
        }

        protected override OrganizationDetailsInfo ConvertResult(object result)
        {
            // Any result that is not OK returns null instead of the details.
            if (!IsDialogResultOk(result))
            {
                return null;
            }

            // The values come from the edit model's Customer, not from the popup result object, so
            // they reflect the edits made in the popup.
            return new OrganizationDetailsInfo(
                model.Customer.Id,
                model.Customer.Name,
                model.Customer.CounteragentAddress,
                model.Customer.CounteragentCode,
                model.Customer.CounteragentAccountingReasonCode,
                model.Customer.CounteragentFullAddressPostCode,
                model.Customer.CounteragentFullAddressCountry,
                model.Customer.CounteragentFullAddressRegion,
                model.Customer.CounteragentFullAddressCity,
                model.Customer.CounteragentFullAddressStreet,
                model.Customer.CounteragentFullAddressHouse);
        }
    }
}
