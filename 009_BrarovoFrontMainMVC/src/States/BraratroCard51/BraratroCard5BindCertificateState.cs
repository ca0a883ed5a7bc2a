/*
 * Shows a popup for entering a client card number to bind a BraratroCard5 certificate. It wires a
 * digit-string input model to a controller and a view, and returns the entered text as the popup
 * result.
 */
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views.BraratroCard51;

namespace Brarovo.Front.Main.MVC.States.BraratroCard51
{
    /// <summary>State: Binding client card for BraratroCard5 certificate authorization</summary>
    internal sealed class BraratroCard5BindCertificateState : PopupState<string>
    {
        public override View Enter(IPopup popup)
        {
            var editor = ViewState.ModelFactory.GetDigitStringValueInput(20, true);
            // The controller gets the popup and the state's input events, and is disposed together
            // with the state.
            AddDisposable(ViewState.ControllerFactory.GetBraratroCard5BindCertificate(editor, popup, InputEvents));

            return ViewState.GetView<BraratroCard5BindCertificateView>(editor);
        }

        protected override string ConvertResult(object result)
        {
            // A direct cast, so null passes through, but a non-string result throws
            // InvalidCastException.
            return (string) result;
        }
    }
}
