/*
 * Opens a cafe session for one cash register, either immediately or through a wizard screen.
 * BeforeEnterOverride takes a management lock on the register, builds the wizard model, optionally
 * adds an attendance wizard, creates the controller and then decides whether the screen is needed
 * at all. When the X report is not printed and neither a pay-in nor an attendance step applies, it
 * opens the session right away and returns false, so the screen is never shown. Otherwise Enter
 * builds the view and AfterEnter initialises the controller. The lock, model and controller are
 * disposed with the state.
 */
using System.Collections.Generic;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Deployment.Configuration;
using Brarovo.Framework.Data;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CafeSession;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Controllers.Core.Api;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;
using Brarovo.CashServer.Services.Exceptions;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.CafeSession;
using Brarovo.Front.Common;
using Brarovo.Front.Localization.Resources;

namespace Brarovo.Front.Main.MVC.States
{
	/// <summary>
	/// Окно открытия кассовой сессии
	/// </summary>
	internal sealed class OpenCafeSessionState : ScreenState, ILicensableState
	{
		private readonly ICashRegister cashRegister;
		/// <summary>
		/// Passed into the model; the immediate-opening path overrides it with false.
		/// </summary>
		private readonly bool goBackOnFinish;

		private IOpenCafeSessionWizardModel model;

		/// <summary>
		/// Filled in by TryOperationalDayWizardModelInit from the cafe session settings.
		/// </summary>
		private bool confirmEmployeeAttendancesOnSessionOpening;


		IOpenCafeSessionController Controller { get; set; }

        /// <summary>
        /// Evaluated on every read. When true, the X report and pay-in settings are ignored and no
        /// fiscal register session is opened on the immediate path.
        /// </summary>
        private bool IndependentCafeSession => ViewState.Services.License.IsModulePresent(21052601);

		public OpenCafeSessionState(ICashRegister cashRegister, bool goBackOnFinish)
		{
			this.cashRegister = cashRegister;
			this.goBackOnFinish = goBackOnFinish;
		}

		#region ILicensableState
		public IEnumerable<int> LicenseModuleIds
		{
			get
			{
				yield return 100;
			}
		}
		#endregion

		protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
		{
			// Блокировка касс, у которых нет открытых касовых сессий
			var managementLock = ViewState.Services.CafeSessions.TryManageCafeSession(cashRegister);
			// A null lock means the register cannot be managed right now: the user sees an error
			// naming the register and entry is cancelled.
			if (managementLock == null)
			{
				ViewState.MessageBox.ShowError(string.Format(Brarovo.Front.Localization.Resources.AdditionalOperationsLocalResources.CannotOpenCafeSession,
					cashRegister.FriendlyName));
				return false;
			}
			AddDisposable(managementLock);
			Log.Debug("Trying to open cafe session.");

			// Инитим стартовую кашбук, с которой будет работать опен кафе сессия.
			// Т.к. у смены может не быть кассы, то инит стартовой кассбук должен быть в опен смене.
			cashRegister.TryInitStartBookCash();
			model = AddDisposable(ViewState.ModelFactory.GetOpenCafeSession(cashRegister, ViewState.ModelFactory.CafeSetup.CafeSessionSettings));
            model.GoBackOnFinish = goBackOnFinish;

            // Returning false cancels entry, for example when attendance information could not be
            // obtained.
            if (!TryOperationalDayWizardModelInit())
                return false;

			// The second argument tells the controller whether an attendance wizard step is part
			// of the flow.
			Controller = AddDisposable(ViewState.ControllerFactory.GetOpenCafeSession(model, model.OperationalDayWizardModel != null));
			
            if (!ViewState.Services.Config.CashServerConfig.PrintXReportOnOpenCashSession || IndependentCafeSession)
            {
				// Example: with X report printing off, pay-in set to NONE and no attendance
				// wizard, the session is opened here and the wizard screen is skipped.
				if ((ViewState.Services.Config.CafeSetup.Instance.CafeSessionSettings.PayInOnSessionOpen == CafeSessionOpenPayInSetup.NONE || IndependentCafeSession) &&
					model.OperationalDayWizardModel == null)
				{
				    model.GoBackOnFinish = false;
                    if (IndependentCafeSession)
                    {
                        if (Controller.OpenCafeSession(LockedObjectsToken))
                        {
                            Controller.NavigateAfterSessionOpen(LockedObjectsToken);
                        }
                    }
                    else {
                        // The cafe session is opened only if the fiscal register session opened,
                        // and navigation happens only if both succeeded.
                        if (Controller.OpenFiscalRegisterSession() && Controller.OpenCafeSession(LockedObjectsToken))
                        {
							Controller.NavigateAfterSessionOpen(LockedObjectsToken);
					    }
					}
				    // Returns false on this path whether or not opening succeeded, so this screen
				    // is not entered.
				    return false;
				}
			}
			
			return true;
		}

		public override void Enter()
		{
			View = ViewState.ViewFactory.GetView<OpenCafeSessionView>(model);
		}

		public override void AfterEnter()
		{
			base.AfterEnter();
			// Runs only when the screen is actually entered, that is, when BeforeEnterOverride
			// returned true.
			Controller.Init();
		}

		/// <summary>
		/// Инит кассовых смен.</summary>
		private bool TryOperationalDayWizardModelInit()
		{
			confirmEmployeeAttendancesOnSessionOpening = ViewState.Services.Config.CafeSetup.Instance.CafeSessionSettings.ConfirmEmployeeAttendancesOnSessionOpening;
			
			Log.Debug(confirmEmployeeAttendancesOnSessionOpening ? "Confirm employee attendances on session opening ON" : "Confirm employee attendances on session opening OFF");
			
			// Attendance information is fetched if confirmation is enabled at either opening or
			// closing, but only the opening flag drives the switch below.
			if (confirmEmployeeAttendancesOnSessionOpening ||
				ViewState.Services.Config.CafeSetup.Instance.CafeSessionSettings.ConfirmEmployeeAttendancesOnSessionClosing)
			{
				CashRegistersWithOpenCafeSessionsInfo attendance;
				try
				{
					attendance = ViewState.Services.AttendancesVerification.Open(cashRegister.Id);
				}
				catch (FrontConnectionException ex)
				{
					// A connection failure is logged, and the check continues with a new, empty
					// info object instead of propagating.
					attendance = new CashRegistersWithOpenCafeSessionsInfo();
					Log.WarnFormat("Cannot set 'Opening' state cafe session for cash register {0} ({1})\n{2}", cashRegister.Name, cashRegister.Id, ex);
				}
				
				// A NULL result cancels opening with an error.
				if (attendance.VerifyAttendanceResult == VerifyAttendanceResult.NULL)
				{
					ViewState.MessageBox.ShowError(Brarovo.Front.Localization.Resources.AttendanceLocalResources.UnableGetCafeSessionsInfo);
					return false;
				}

				if (confirmEmployeeAttendancesOnSessionOpening)
				{
					switch (attendance.VerifyAttendanceResult)
					{
						// ERROR adds the attendance wizard only when the server is reachable;
						// otherwise it shows an error but still returns true, so opening continues
						// without the wizard.
						case VerifyAttendanceResult.ERROR:
						{
							if (ViewState.ModelFactory.EnvironmentInfo.IsServerAvailable)
							{
								model.OperationalDayWizardModel = AddDisposable(ViewState.ModelFactory.GetOperationalDayWizard());
							}
							else
							{
								Log.Warn("Server unavailable.");
								ViewState.MessageBox.ShowError(Brarovo.Front.Localization.Resources.AttendanceLocalResources.ServerUnavailable);
							}
							
							return true;
						}
						
						// SUCCESS means open cafe sessions already exist on the listed registers:
						// attendance verification is skipped, and their info is shown if it is
						// non-empty.
						case VerifyAttendanceResult.SUCCESS:
						{
							Log.Warn("Exists open cafe session. Verification attendances will not be.");
							var message = ViewState.Services.CafeSessions.GetCafeSessionInfo(attendance.CashRegistersNamesWithOpenCafeSessions);
							if (!string.IsNullOrEmpty(message))
							{
								ViewState.MessageBox.ShowInfo(message);
							}
							
							return true;
						}
					}
				}
			}

			// Any other result, or both confirmation flags off, lets opening proceed without an
			// attendance wizard.
			return true;
		}

		public override void NotifyScreenChanged()
		{
			ViewState.Services.ApiExtensions.Notifications.NotifyOnOpenCafeSessionScreenChanged(cashRegister);
		}
	}
}
