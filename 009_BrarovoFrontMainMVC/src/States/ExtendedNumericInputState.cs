/*
 * Shows an extended numeric input popup and returns its IInputResult. The constructor only stores
 * the title, the hints, the card slider flag, the optional decimal settings and the optional
 * button texts. Enter passes them to the model factory, creates a keyboard controller over the
 * model, popup and input events, and returns the view. ConvertResult simply casts the raw popup
 * result.
 */
using System.Collections.Generic;
using Brarovo.CashServer.Services.Api;
using Brarovo.Front.Common.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Settings;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class ExtendedNumericInputState : PopupState<IInputResult>
    {
        /// <summary>
        /// Assigned in Enter, not in the constructor, so it is null until the popup is entered.
        /// </summary>
        private IExtendedNumericInputModel model;
        private readonly string title;
        private readonly string hint;
        /// <summary>
        /// Hint text for each input type, handed to the model factory as given.
        /// </summary>
        private readonly Dictionary<InputTypes, string> inputTypeHints;
        private readonly string okBtnText;
        private readonly string cancelBtnText;
        private readonly bool enableCardSlider;
        private readonly DecimalInputDialogSettings decimalInputDialogSettings;

        public ExtendedNumericInputState(string title, string hint, Dictionary<InputTypes, string> inputTypeHints, bool enableCardSlider, DecimalInputDialogSettings extendedSettings = null, string okBtnText = null, string cancelBtnText = null)
        {
            this.title = title;
            this.hint = hint;
            this.inputTypeHints = inputTypeHints;
            this.okBtnText = okBtnText;
            this.cancelBtnText = cancelBtnText;
            this.enableCardSlider = enableCardSlider;
            decimalInputDialogSettings = extendedSettings;
        }

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ViewState.ModelFactory.GetExtendedNumericInput(
                    title,
                    hint,
                    inputTypeHints,
                    enableCardSlider,
                    decimalInputDialogSettings,
                    okBtnText,
                    cancelBtnText)
            );

            // Built directly rather than through the controller factory; AddDisposable still ties
            // its lifetime to the state.
            var keyboardController = new ExtendedNumericInputController(model, popup, InputEvents);
            AddDisposable(keyboardController);

            return ViewState.GetView<ExtendedNumericInputView>(model);
        }

        protected override IInputResult ConvertResult(object result)
        {
            // Any result that is not an IInputResult, such as a cancel result or null, becomes
            // null.
            return result as IInputResult;
        }
    }
}
