/*
 * Shows the list of incoming EGAIS invoices. Entry needs EGAIS settings on the restaurant
 * department and the edit permission. Enter builds the model, the controller and the view.
 * AfterEnter then asks the controller to load data and drops the field's reference to it.
 */
using System.Linq;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Egais;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views.Egais;

namespace Brarovo.Front.Main.MVC.States.Egais
{
    internal sealed class EgaisIncomingInvoicesScreenState : ScreenState
    {
        private IEgaisIncomingInvoicesScreenController controller;

        public EgaisIncomingInvoicesScreenState() : base(null)
        {
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // Settings are checked before permission, so a missing configuration shows its error
            // even to users without the permission.
            if (!CheckSettings())
            {
                return false;
            }

            if (!ViewState.ModelFactory.ActiveSession.CurrentUser.Allowed(Permission.CAN_EDIT_EGAIS_DOCUMENTS))
            {
                return false;
            }

            return true;
        }

        public override void Enter()
        {
            var model = AddDisposable(ViewState.ModelFactory.GetEgaisIncomingInvoices());
            controller = ViewState.ControllerFactory.GetEgaisIncomingInvoices(model);
            AddDisposable(controller);

            View = ViewState.ViewFactory.GetView<EgaisIncomingInvoicesScreenView>(model);
        }

        public override void AfterEnter()
        {
            controller.LoadData();
            // Cleared after one load, so only the disposables registered in Enter keep the
            // controller.
            controller = null;
        }

        private static bool CheckSettings()
        {
            var egaisSettings = ViewState.Services.Config.RestarauntDepartment.EgaisSettings;
            // A missing settings object and an empty settings list are treated the same way.
            if (egaisSettings == null || !egaisSettings.Settings.Any())
            {
                ViewState.ViewManager.MessageBox.ShowError(EgaisLocalResources.EgaisIsNotConfigured);
                return false;
            }
            return true;
        }
    }
}
