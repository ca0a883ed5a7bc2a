/*
 * Asks for a decimal number in a numpad popup titled by the caller. Enter creates a real-number
 * input model with the requested precision, which defaults to 9. ConvertResult reads that model's
 * value, so ConvertResult relies on Enter having run first.
 */
using System;
using Brarovo.Data;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.AttachedServices;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    sealed class DecimalPopupState : PopupState<decimal?>
    {
        INumberValueInputModel model;

        readonly string title;

        readonly int precision;

        public DecimalPopupState(string title, int precision = 9)
        {
            this.title = title;
            this.precision = precision;
        }

        public override View Enter(IPopup popup)
        {
            // The model is created on each Enter and kept in a field because ConvertResult needs
            // it after the popup closes.
            model = AddDisposable(ViewState.ModelFactory.GetNumberValueInput(NumberValueInputModelMode.Real, decimal.MaxValue));
            model.Precision = precision;

            var view = ViewState.GetView<NumpadPopupView>(model);
            AdditionalProps.SetTitle(view, title);

            return view;
        }

        protected override decimal? ConvertResult(Object result)
        {
            if (!IsDialogResultOk(result))
                return null;

            return model.DecimalValue;
        }
    }
}
