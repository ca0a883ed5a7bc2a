/*
 * Popup that shows the login numpad view over a login model supplied by the caller. It creates no
 * model or controller and never registers the model for disposal, so the model stays with the
 * caller.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class LoginNumpadState : PopupState
    {
        private readonly ILoginModel model;
        public LoginNumpadState(ILoginModel model)
        {
            this.model = model;
        }

        public override View Enter(IPopup popup)
        {
            return ViewState.GetView<LoginNumpadView>(model);
        }
    }
}
