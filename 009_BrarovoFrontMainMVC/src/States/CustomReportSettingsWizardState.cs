/*
 * Shows the custom report settings wizard as a popup and reports whether the user confirmed it.
 * The constructor only validates and stores its arguments. Enter later passes them to the model
 * factory, wires a controller to the popup and returns the wizard view bound to that model.
 * ConvertResult then turns the popup's raw result into a bool.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Views.Settings;
using Brarovo.CashServer.Services.Data.ReportSettings.CustomReports;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class CustomReportSettingsWizardState : PopupState<bool>
    {
        private readonly string title;
        private readonly CustomReportSettings settings;
        private readonly bool canCancelSettings;
        private readonly bool canSelectPeriod;

        public CustomReportSettingsWizardState(string title, CustomReportSettings settings, bool canCancelSettings, bool canSelectPeriod)
        {
            // Title and settings are rejected when null because Enter hands both straight to the
            // model factory. The two flags need no check.
            if (title==null)
            {
                throw new ArgumentNullException("title");
            }
            if (settings==null)
            {
                throw new ArgumentNullException("settings");
            }

            this.title = title;
            this.settings = settings;
            this.canCancelSettings = canCancelSettings;
            this.canSelectPeriod = canSelectPeriod;
        }

        public override View Enter(Brarovo.Front.Controllers.Core.Interfaces.IPopup popup)
        {
            var model = AddDisposable(ViewState.ModelFactory.GetCustomReportSettingsWizard(title, settings, canCancelSettings, canSelectPeriod));
            AddDisposable(ViewState.ControllerFactory.GetCustomReportSettingsWizard(popup));

            return ViewState.GetView<CustomReportSettingsWizardView>(model);
        }

        protected override bool ConvertResult(Object result)
        {
            return IsDialogResultOk(result);
        }
    }
}
