/*
 * Asks for a string of digits in a popup with a caller-given title, maximum length and initial
 * value. It returns the typed string on OK and null otherwise.
 */
using System;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.AttachedServices;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    sealed class DigitStringPopupState : PopupState<String>
    {
        readonly String title;

        readonly int maxLength;

        readonly String defaultValue;

        IDigitStringValueInputModel model;

        public DigitStringPopupState(String title, int maxLength, String defaultValue)
        {
            this.title = title;
            this.maxLength = maxLength;
            this.defaultValue = defaultValue;
        }

        public override View Enter(Brarovo.Front.Controllers.Core.Interfaces.IPopup popup)
        {
            // The model is created in Enter and kept in a field, so ConvertResult reads the value
            // from the same model the view is bound to.
            model = AddDisposable(ViewState.ModelFactory.GetDigitStringValueInput(maxLength, true));
            // The default is applied right after creation so that the popup opens showing it.
            model.SetValue(defaultValue);

            var view = ViewState.GetView<InputDigitStringView>(model);
            AdditionalProps.SetTitle(view, title);

            return view;
        }

        protected override String ConvertResult(Object result)
        {
            if (!IsDialogResultOk(result))
                return null;

            return model.StringValue;
        }
    }
}
