/*
 * Shows a front status popup. On each Enter it collects a fresh status snapshot and gives it to
 * both the model and the controller. Being a plain PopupState, it converts no result.
 */
using Brarovo.CashServer.Services;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.FrontStatus;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class FrontStatusState : PopupState
    {
        public override View Enter(IPopup popup)
        {
            IFrontStatus frontStatus = ViewState.Services.FrontStatus.CollectFrontStatus();
            IFrontStatusModel model = AddDisposable(ViewState.ModelFactory.GetFrontStatus(frontStatus));
            AddDisposable(ViewState.ControllerFactory.GetFrontStatus(frontStatus, popup));
            return ViewState.GetView<FrontStatusView>(model);
        }
    }
}
