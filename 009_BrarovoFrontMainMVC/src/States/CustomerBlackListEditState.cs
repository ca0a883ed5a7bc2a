/*
 * Shows a popup for editing a customer's black list info on a model supplied by the caller and
 * reports whether the user confirmed. No model or controller is created here: Enter only builds
 * the view, and ConvertResult is true only for an OK dialog result.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class CustomerBlackListEditState : PopupState<bool>
    {
        private readonly ICustomerBlackListInfoEditModel model;

        public CustomerBlackListEditState(ICustomerBlackListInfoEditModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            this.model = model;
        }

        protected override bool ConvertResult(object result)
        {
            return IsDialogResultOk(result);
        }

        public override View Enter(IPopup popup)
        {
            return ViewState.GetView<CustomerBlackListInfoEditView>(model);
        }
    }
}
