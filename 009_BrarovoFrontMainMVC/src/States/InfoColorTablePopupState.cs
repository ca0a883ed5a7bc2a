/*
 * Popup that only shows the info color table view, with no model and no controller, so it handles
 * no input of its own.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class InfoColorTablePopupState : PopupState
    {
        public override View Enter(IPopup popup)
        {
            return ViewState.GetView<InfoColorTablePopupView>(null);
        }
    }
}
