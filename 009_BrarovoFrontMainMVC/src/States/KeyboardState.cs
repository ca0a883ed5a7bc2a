/*
 * On-screen keyboard popup. The constructor builds the keyboard model from all its options at
 * once. Enter raises the keyboard-opened event and attaches a KeyboardInputController.
 * ConvertResult raises the closed event and returns the result as IInputResult, or null for any
 * other type.
 */
using Brarovo.CashServer.Services.Api;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Keyboard;
using Brarovo.Front.Controllers;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class KeyboardState : PopupState<IInputResult>
    {
        private readonly IKeyboardModel model;

        public KeyboardState(string title, bool acceptsReturn, string text, int maxLength, bool capitalize,
            bool isPassword, bool enableCardSlider, bool enableBarcode, string okBtnText = null, string cancelBtnText = null)
        {
            // Built at construction rather than in Enter, so the model exists before the popup is
            // shown.
            model = AddDisposable(ViewState.ModelFactory.GetKeyboard(text, acceptsReturn, maxLength, capitalize, isPassword, title, enableCardSlider, enableBarcode, okBtnText, cancelBtnText));
        }

        public override View Enter(IPopup popup)
        {
            // Paired with OnKeyboardClosed in ConvertResult, so every shown keyboard reports both
            // opening and closing.
            Events.OnKeyboardOpened(null, System.EventArgs.Empty);
            AddDisposable(new KeyboardInputController(model, popup, InputEvents));
            return ViewState.GetView<KeyboardWindowView>(model);
        }

        protected override IInputResult ConvertResult(object result)
        {
            Events.OnKeyboardClosed(null, System.EventArgs.Empty);
            return result as IInputResult;
        }
    }
}
