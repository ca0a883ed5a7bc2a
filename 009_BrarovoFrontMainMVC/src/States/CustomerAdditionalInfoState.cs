/*
 * Shows a popup for editing a customer's additional info, including emails, under the corporate
 * personal data processing settings. Enter builds the model, makes sure one email is marked main,
 * copies the customer's main email address and picks a simple edit mode when there are no emails.
 * ConvertResult returns the model only for an OK result and null otherwise.
 */
using System;
using System.Linq;
using Brarovo.CashServer.Data;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class CustomerAdditionalInfoState : PopupState<ICustomerAdditionalInfoModel>
    {
        private readonly ICustomerModel customerModel;
        private ICustomerAdditionalInfoModel model;
        private readonly PersonalDataProcessingSettings settings;

        public CustomerAdditionalInfoState(ICustomerModel customerModel)
        {
            if (customerModel == null)
                throw new ArgumentNullException(nameof(customerModel));

            this.customerModel = customerModel;
            // The settings are read once, at construction, from the FrontCorporatedProperties
            // instance.
            settings = FrontCorporatedProperties.Instance.PersonalDataProcessingSettings;
        }

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ViewState.ModelFactory.GetCustomerAdditionalInfoModel(customerModel, settings));
            // If emails exist but none is main, the first one becomes main; for example, two
            // non-main emails leave the first one marked, and an empty list is left as is.
            if (model.Emails.All(e => !e.IsMain) && model.Emails.Count > 0) model.Emails[0].IsMain = true;
            if (customerModel.MainEmail != null) model.Email = customerModel.MainEmail.Email;
            AddDisposable(ViewState.ControllerFactory.GetCustomerAdditionalInfoEdit(model));
            // The mode is decided after the model is prepared, and an empty email list turns
            // simple mode on.
            var simpleEditMode = model.Emails.Count == 0;
            var view = ViewState.GetView<CustomerAdditionalInfoView>(model);
            view.Init(simpleEditMode);
            return view;
        }

        protected override ICustomerAdditionalInfoModel ConvertResult(object result)
        {
            if (!IsDialogResultOk(result))
                return null;

            return model;
        }
    }
}
