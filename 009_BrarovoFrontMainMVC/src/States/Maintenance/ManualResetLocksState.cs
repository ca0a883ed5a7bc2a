/*
 * Screen for manually resetting locks. Entry is never refused. Enter builds the model for the
 * local terminal, creates a controller that also receives the lock service as a debug info
 * provider, and attaches the view.
 */
using Brarovo.CashServer.Services;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Maintenance;
using Brarovo.Front.Views.Maintenance;

namespace Brarovo.Front.Main.MVC.States.Maintenance
{
    /// <summary>
    /// Экран управления ручным снятием блокировок
    /// </summary>
    internal sealed class ManualResetLocksState : ScreenState
    {
        /// <inheritdoc />
        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // There is no precondition, so entry always proceeds.
            return true;
        }

        /// <inheritdoc />
        public override void Enter()
        {
            // The model is scoped to the local terminal taken from the local devices service.
            var manualResetLocksModel = ViewState.ModelFactory.GetManualResetLocks(ViewState.Services.LocalDevices.LocalTerminal);
            // The cast requires the lock service to implement ILockServiceDebugInfoProvider;
            // otherwise it throws InvalidCastException.
            AddDisposable(ViewState.ControllerFactory.GetManualResetLocks(manualResetLocksModel, (ILockServiceDebugInfoProvider)ViewState.Services.Locks));

            // The view shares the model with the controller created just above.
            View = ViewState.ViewFactory.GetView<ManualResetLocksView>(manualResetLocksModel);
        }
    }
}
