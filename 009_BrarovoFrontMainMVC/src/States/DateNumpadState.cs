/*
 * Opens a date numpad popup over a model supplied by the caller and returns the entered date, or
 * null when the dialog was not confirmed.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    sealed class DateNumpadState : PopupState<DateTime?>
    {
        readonly IDateNumpadModel model;

        public DateNumpadState(IDateNumpadModel model)
        {
            this.model = model;
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetDateNumpad(model, popup));
            return ViewState.GetView<DateNumpadView>(model);
        }

        /// <summary>
        /// The date is read from the caller's own model, the one the numpad controller was given,
        /// so no model is created here.
        /// </summary>
        protected override DateTime? ConvertResult(Object result)
        {
            if (!IsDialogResultOk(result))
                return null;

            return model.ValueInput.DateValue;
        }
    }
}
