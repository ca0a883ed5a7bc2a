/*
 * Shows a warning popup for a customer found in the black list, using the model the caller
 * provides, and returns true only when the dialog result is OK. The constructor rejects a null
 * model. Enter creates no controller and only builds the view.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    public sealed class CustomerInBlackListWarningState : PopupState<bool>
    {
        private readonly ICustomerInBlackListWarningModel model;

        public CustomerInBlackListWarningState(ICustomerInBlackListWarningModel customerInBlackListWarningModel)
        {
            if (customerInBlackListWarningModel == null) throw new ArgumentNullException(nameof(customerInBlackListWarningModel));

            model = customerInBlackListWarningModel;
        }

        public override View Enter(IPopup popup)
        {
            return ViewState.GetView<CustomerInBlackListWarningView>(model);
        }

        protected override bool ConvertResult(object result)
        {
            return IsDialogResultOk(result);
        }
    }
}
