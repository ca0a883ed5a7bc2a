/*
 * Settings part of the view manager. It opens settings wizards, the server connection dialog and
 * reader device popups through ShowPopup and ShowPopupWithResult. Wizards are built as lists of
 * step states, each pairing a controller, a model and a view, and are passed to
 * SettingsWizardScreenState. Nested types hold plugin config page and button data. Popup ties a
 * PopupState to a DispatcherFrame, so closing the popup ends that frame's nested message loop.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Brarovo.CashServer.Services.Data.ReportSettings;
using Brarovo.CashServer.Services.Data.ReportSettings.CustomReports;
using Brarovo.CashServer.Services.Data.Settings;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings;
using Brarovo.Front.Controllers;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Main.MVC.States;
using Brarovo.Front.Main.Settings;
using Brarovo.Front.Views.Settings;

namespace Brarovo.Front.Main.MVC
{
    public sealed partial class ViewManager : DependencyObject, IViewManager, IViewManagerForApi
    {
        /// <summary>
        /// Key for the read-only CanNavigateBack dependency property, which defaults to false.
        /// </summary>
        private static readonly DependencyPropertyKey CanNavigateBackPropertyKey = DependencyPropertyHelper<ViewManager>.RegisterReadOnly(o => o.CanNavigateBack, false);

        private static readonly log4net.ILog Log = LogFactory.Instance.GetLogger<ViewManager>();
        private static readonly object Sync = new object();

        #region Settings

        #region Settings Wizard
        public bool ShowSettings(List<ISettingsStepState> steps, ISettings settings, string windowTitle, bool canCancelSettings = true)
        {
            var state = new SettingsWizardScreenState(steps, settings, windowTitle, canCancelSettings);
            // Returns the wizard's boolean result. The settings object is handed to the wizard
            // state, not copied here.
            return ShowPopupWithResult<bool>(state);
        }

        public bool ShowCustomReportSettings(CustomReportSettings settings, string reportName, bool canCancelSettings, bool canSelectPeriod = true)
        {
            // Both settings and reportName must be non-null before the wizard state is built.
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }
            if (reportName == null)
            {
                throw new ArgumentNullException(nameof(reportName));
            }

            return ShowPopupWithResult<bool>(new CustomReportSettingsWizardState(reportName, settings, canCancelSettings, canSelectPeriod));
        }

        public EmployeeAttendanceReportSettings ShowEmployeeAttendancesReportSettings(EmployeeAttendanceReportSettings settings, string reportName,
            bool needTimeInterval, bool canCancelSettings)
        {
            var employeeAttendancesSettingsStepModel = ModelFactory.GetEmployeeAttendancesSettingsStep();
            var stepController = Controllers.GetStep(employeeAttendancesSettingsStepModel);
            var stepView = new EmployeeAttendancesSettingsStepView { DataContext = employeeAttendancesSettingsStepModel };
            // The employee attendance step is always present in the wizard.
            var steps = new List<ISettingsStepState> { new SettingsStepState(stepController, employeeAttendancesSettingsStepModel, stepView)};
            if (needTimeInterval)
            {
                // Inserting at index 0 puts the time interval step before the attendance step.
                steps.Insert(0, GetTimeIntervalStep(true));
            }
            // On success the method returns the same settings instance the caller passed in;
            // otherwise it returns null.
            return ShowSettings(steps, settings, reportName, canCancelSettings)
                ? settings
                : null;
        }

        public ISettingsStepState GetTimeIntervalStep(bool needTimeEditor)
        {
            // needTimeEditor is passed to the step model factory only; this method does not read
            // it otherwise.
            var timeIntervalSettingsViewModel = ModelFactory.GetTimeIntervalSettingsStep(needTimeEditor);
            var stepController = Controllers.GetTimeIntervalStep(timeIntervalSettingsViewModel);
            var stepView = new DateTimeIntervalStepView { DataContext = timeIntervalSettingsViewModel };
            return new SettingsStepState(stepController, timeIntervalSettingsViewModel, stepView);
        }
        #endregion

        public IServerConnectionSettingsModel ShowServerConnectionSettings(string serverUrl, string userName, string userPassword, string code, string errorMessage)
        {
            using (var model = ModelFactory.GetServerConnectionSettings(serverUrl, userName, userPassword, code, errorMessage))
            {
                // On OK the model is returned; otherwise null.
                return ShowPopupWithResult<bool>(new ServerConnectionSettingsState(model))
                    ? model
                    : null;
            }
        }

        public void ShowReaderDevicesConfig()
        {
            ShowPopup(new ReaderDeviceConfigurationState());
        }

        public void ShowEditReaderDevice(Framework.Common.CardProcessor.ReaderDevice readerDevice)
        {
            // The popup's boolean result is not used.
            ShowPopupWithResult<bool>(new ReaderDeviceEditState(readerDevice));
        }


        #endregion

        /// <summary>
        /// Holds a factory for a plugin configuration page state together with that page's
        /// requirements. The factory must not be null.
        /// </summary>
        private sealed class OldPluginConfigPageInfo
        {
            private readonly Func<ScreenState> createPageStateFactoryMethod;

            public PluginConfigPageRequirements Requirements { get; }

            public OldPluginConfigPageInfo(Func<ScreenState> createPageStateFactoryMethod, PluginConfigPageRequirements requirements)
            {
                if (createPageStateFactoryMethod == null)
                {
                    throw new ArgumentNullException(nameof(createPageStateFactoryMethod));
                }

                this.createPageStateFactoryMethod = createPageStateFactoryMethod;
                this.Requirements = requirements;
            }

            public ScreenState CreatePageState()
            {
                // Calls the stored factory on every request; nothing is cached here.
                return this.createPageStateFactoryMethod();
            }
        }

        /// <summary>
        /// Pairs a caption with the action it runs; both must be non-null.
        /// </summary>
        private sealed class OldPluginConfigButtonInfo
        {
            public string Caption { get; }
            public Action Action { get; }

            public OldPluginConfigButtonInfo(string caption, Action action)
            {
                if (caption == null)
                {
                    throw new ArgumentNullException(nameof(caption));
                }
                if (action == null)
                {
                    throw new ArgumentNullException(nameof(action));
                }

                Caption = caption;
                Action = action;
            }
        }

        #region Popup

        /// <summary>
        /// Links a popup state to the DispatcherFrame that runs the popup's nested loop. The
        /// frame's Continue flag marks whether the popup is still open.
        /// </summary>
        private sealed class Popup : IPopup
        {
            private readonly DispatcherFrame frame;

            public Popup(PopupState state, DispatcherFrame frame)
            {
                State = state;
                this.frame = frame;
            }

            public object Result { get; private set; }

            public PopupState State { get; }

            public void Close(object result)
            {
                // After the frame has stopped, later Close calls are ignored, so the first result
                // stays.
                if (!frame.Continue)
                {
                    return;
                }
                Result = result;
                // Clearing Continue makes the nested dispatcher loop for this frame exit.
                frame.Continue = false;
            }

            public bool CanExit()
            {
                // Once closed, the popup may always exit; while open, the decision is left to the
                // state's CanExit.
                return !frame.Continue || State.CanExit();
            }
        }
        #endregion
    }
}
