/*
 * Popup that reports the main cash as unavailable. While the key lock processor is active and
 * there is no session, or the session is a workplace account, key events are suspended and the
 * suspension is registered with the state's disposables. Then the controller and a view without a
 * model are created.
 */
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class MainCashUnavailableScreenState : PopupState
    {
        public override View Enter(IPopup popup)
        {
            if (ViewState.Services.KeyLockProcessor.IsActive)
            {
                // Если новая сущность недоступна, то временно выключим события с клавишами (чтобы не случилось вдруг какого-нибудь открытия новой сущности).
                var session = ViewState.Services.CurrentUser.ActiveSession;
                // Sessions of any other authentication type keep key events enabled.
                if (session == null || session.AuthType == AuthType.WorkplaceAccount)
                {
                    AddDisposable(ViewState.Services.KeyLockProcessor.SuspendEvents());
                }
            }
            AddDisposable(ViewState.ControllerFactory.GetMainCashUnavailable(popup));
            return ViewState.GetView<MainCashUnavialiableView>(null);
        }
    }
}
