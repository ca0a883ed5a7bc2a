/*
 * Popup state that shows change amounts in the current and additional currencies and can offer a
 * chooser of options. It returns the chosen option as a Maybe. Enter builds the change model from
 * both sums and the options, and adds a chooser controller on the same popup when options exist.
 * ConvertResult reads the chooser's selected item after the dialog closes.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Common.Localization;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Model;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class ChangeState<TOption> : PopupState<Maybe<TOption>>, IChangeState
    {
        private readonly string currentCurrencySum;
        private readonly string additionalCurrenciesSum;
        private readonly IChooserModel<TOption> options;

        public ChangeState(
            string currentCurrencySum,
            string additionalCurrenciesSum,
            IChooserModel<TOption> options)
        {
            this.currentCurrencySum = currentCurrencySum;
            this.additionalCurrenciesSum = additionalCurrenciesSum;
            this.options = options;
        }

        public override View Enter(IPopup popup)
        {
            // Options may be null; in that case no chooser controller is created, and the model
            // receives null options.
            if (options != null)
            {
                AddDisposable(ViewState.ControllerFactory.GetChooser(popup, options));
            }

            return ViewState.GetView<Views.ChangeView>(
                AddDisposable(
                    ViewState.ModelFactory.GetChange(currentCurrencySum, additionalCurrenciesSum, options)));
        }

        protected override Maybe<TOption> ConvertResult(object result)
        {
            // Without options there is nothing to pick, so the result is Empty whatever the dialog
            // result was.
            if (options == null)
            {
                return Maybe<TOption>.Empty;
            }

            // Only an OK dialog result yields the selected item's object; any other result returns
            // Empty.
            return IsDialogResultOk(result) ? options.SelectedItem.Object : Maybe<TOption>.Empty;
        }
    }
}
