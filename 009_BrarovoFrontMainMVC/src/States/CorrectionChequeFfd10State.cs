/*
 * Opens the correction cheque screen for a given cash register using the FFD 1.0 model and view.
 * Before entering, it runs a permission prompt and then tries to use the register's cafe session;
 * if that fails, it shows an error and refuses entry. The session it gets is registered through
 * AddDisposable, and Enter then creates the model, controller and view.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views.Hardware;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class CorrectionChequeFfd10State : ScreenState
    {
        private readonly ICashRegister cashRegister;

        public CorrectionChequeFfd10State(ICashRegister cashRegister)
        {
            if (cashRegister == null)
                throw new ArgumentNullException(nameof(cashRegister));

            this.cashRegister = cashRegister;
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // A null result from the permission prompt blocks entry without any further message.
            if (ViewState.MessageBox.ShowCheckPermission(Permission.CAN_OPEN_CAFE_SESSION) is null)
                return false;

            var cafeSession = ViewState.Services.CafeSessions.TryUseCafeSession(cashRegister);
            if (cafeSession == null)
            {
                ViewState.MessageBox.ShowError(
                    AdditionalOperationsLocalResources.CafeSessionIsClosed);
                return false;
            }

            // The session is kept only once both checks have passed.
            AddDisposable(cafeSession);
            return true;
        }

        public override void Enter()
        {
            var model = AddDisposable(ViewState.ModelFactory.GetCorrectionChequeFfd10Model(cashRegister));
            AddDisposable(ViewState.ControllerFactory.GetCorrectionChequeFfd10Controller(model));
            View = ViewState.ViewFactory.GetView<CorrectionChequeFfd10View>(model);
        }
    }
}
