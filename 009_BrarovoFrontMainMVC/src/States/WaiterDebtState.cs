/*
 * Shows the waiter debt screen after two gate checks: remote payment must be possible, and the
 * user must pass a salary-data permission check.
 */
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class WaiterDebtState : ScreenState
    {
        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            string errorMessage = ServiceFactory.Instance.PayInOut.IsRemotePaymentPossible().GetErrorMessage();
            // Any error text from the remote payment check is shown as a warning and blocks entry
            // before permission is asked.
            if (!errorMessage.IsNullOrEmpty())
            {
                ViewState.MessageBox.ShowWarning(string.Format(WaiterDebtLocalResources.WarningFormat, errorMessage));
                return false;
            }
            return
                ViewState.MessageBox.ShowCheckPermission(Permission.CAN_VIEW_PERSONAL_SALARY_DATA) != null;
        }

        public override void Enter()
        {
            var model = AddDisposable(ViewState.ModelFactory.GetWaiterDebts());            
            // The model is refreshed before the controller and view are attached to it. The
            // controller receives the state's lazily created InputEvents.
            model.Update();
            
            AddDisposable(ViewState.ControllerFactory.GetWaitersDebts(model, InputEvents));

            View = ViewState.ViewFactory.GetView<WaiterDebtView>(model);
        }
    }
}
