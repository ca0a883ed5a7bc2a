/*
 * Opens the correction cheque screen for a cash register that supports FFD 1.1 or higher. The
 * constructor rejects a null register and throws ArgumentException when IsOfdVersion11OrHigher is
 * false, so an unsupported register fails before any navigation. Before entering, a permission
 * prompt runs and then the register's cafe session is used. Enter adds a controller for the
 * model's DynamicRegion besides the main controller.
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
    internal sealed class CorrectionChequeState : ScreenState
    {
        private readonly ICashRegister cashRegister;

        public CorrectionChequeState(ICashRegister cashRegister)
        {
            if (cashRegister == null)
                throw new ArgumentNullException(nameof(cashRegister));
            // The message includes the register's name and id so the rejected device can be
            // identified.
            if (!cashRegister.IsOfdVersion11OrHigher)
                throw new ArgumentException(
                    $"Cash register “{cashRegister.Name}” ({cashRegister.Id}) doesn't support FFD 1.1");

            this.cashRegister = cashRegister;
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            if (ViewState.MessageBox.ShowCheckPermission(Permission.CAN_OPEN_CAFE_SESSION) is null)
                return false;

            // A null session shows the session-closed error and the screen is not entered.
            var cafeSession = ViewState.Services.CafeSessions.TryUseCafeSession(cashRegister);
            if (cafeSession == null)
            {
                ViewState.MessageBox.ShowError(
                    AdditionalOperationsLocalResources.CafeSessionIsClosed);
                return false;
            }

            AddDisposable(cafeSession);
            return true;
        }

        public override void Enter()
        {
            var model = AddDisposable(ViewState.ModelFactory.GetCorrectionChequeModel(cashRegister));
            AddDisposable(ViewState.ControllerFactory.GetCorrectionChequeController(model));
            // The dynamic region controller binds to the model's DynamicRegion, so the model has
            // to be created first.
            AddDisposable(
                ViewState.ControllerFactory.GetDynamicRegion(model.DynamicRegion));

            View = ViewState.ViewFactory.GetView<CorrectionChequeView>(model);
        }
    }
}
