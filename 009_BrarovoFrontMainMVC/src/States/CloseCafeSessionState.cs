/*
 * Screen state that closes the cafe session of a cash register. BeforeEnterOverride does all the
 * preparation and returns false to refuse navigation. It acquires a manage handler, may start
 * attendance verification, locks the session's related entities, builds the info, wizard and close
 * models, and creates the controller. Enter only builds the view, and the controller is
 * initialized in AfterEnter. On Exit, once all cafe sessions are closed, start cash sums for
 * registers that are not local are removed and going back is disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Exceptions;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CafeSession;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class CloseCafeSessionState : ScreenState, ILicensableState
    {
        private readonly ICafeSession cafeSession;
        private CafeSessionRelatedEntities relatedEntities;
        private ICafeSessionInfoModel cafeSessionInfoModel;
        private ICloseCafeSessionWizardModel closeCafeSessionWizardModel;
        private readonly ForceCloseCafeSessionMode forceCloseCafeSessionMode;
        private ICloseCafeSessionModel closeCafeSessionModel;

        private ICafeSessionController Controller { get; set; }
        /// <summary>
        /// Set by BeginClosing, or replaced by an empty instance on a connection failure. It is
        /// read in TryOperationalDayWizardModelInit only when closing confirmation is on, and that
        /// case always sets it first.
        /// </summary>
        private CashRegistersWithOpenCafeSessionsInfo cashRegistersInfo;
        /// <summary>
        /// Cached from the cafe session settings in BeforeEnterOverride and used later to decide
        /// whether an operational day wizard is attached.
        /// </summary>
        private bool confirmEmployeeAttendancesOnSessionClosing;

        public CloseCafeSessionState(ICafeSession cafeSession, ForceCloseCafeSessionMode forceCloseCafeSessionMode)
            : base(null)
        {
            if (cafeSession == null)
                throw new ArgumentNullException("cafeSession");
            this.cafeSession = cafeSession;
            this.forceCloseCafeSessionMode = forceCloseCafeSessionMode;
        }

        public IEnumerable<int> LicenseModuleIds
        {
            // Yields a single license module id for this state.
            get { yield return 100; }
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // A null handler means this register's cafe session cannot be managed now, so
            // navigation is refused with an error naming the register.
            var handler = ViewState.Services.CafeSessions.TryManageCafeSession(cafeSession.CashRegister, true);
            if (handler == null)
            {
                ViewState.MessageBox.ShowError(string.Format(AdditionalOperationsLocalResources.CannotCloseCafeSession, cafeSession.CashRegister.FriendlyName), null);
                return false;
            }
            // The handler is kept among the state's disposables, so it is held for as long as the
            // state lives.
            AddDisposable(handler);

            Log.Debug("Trying to close cafe session.");

            confirmEmployeeAttendancesOnSessionClosing = ViewState.Services.Config.CafeSetup.Instance.CafeSessionSettings.ConfirmEmployeeAttendancesOnSessionClosing;

            // Verification starts if attendances must be confirmed either on closing or on
            // opening.
            if (confirmEmployeeAttendancesOnSessionClosing || ViewState.Services.Config.CafeSetup.Instance.CafeSessionSettings.ConfirmEmployeeAttendancesOnSessionOpening)
            {
                try
                {
                    cashRegistersInfo = ViewState.Services.AttendancesVerification.BeginClosing(cafeSession.CashRegister.Id);
                }
                catch (FrontConnectionException ex)
                {
                    // A connection failure is logged and replaced by an empty info object, which
                    // then goes through the same Undefined check below.
                    cashRegistersInfo = new CashRegistersWithOpenCafeSessionsInfo();
                    Log.WarnFormat("Cannot set 'Closing' state cafe session for cash register {0} ({1})\n{2}", cafeSession.CashRegister.Name, cafeSession.CashRegister.Id, ex);
                }

                // An Undefined result means the sessions' state could not be obtained, so closing
                // is refused.
                if (cashRegistersInfo.VerifyAttendanceResult == VerifyAttendanceResult.Undefined)
                {
                    ViewState.MessageBox.ShowError(AttendanceLocalResources.UnableGetCafeSessionsInfo);
                    return false;
                }
            }           

            relatedEntities = ViewState.Services.CafeSessions.CollectCafeSessionRelatedEntities(cafeSession);

            // Related entities are locked under this state's token before any model is built, and
            // only when there is something to lock.
            var lockables = relatedEntities.GetLockables().ToArray();
            if (lockables.Length > 0)
            {
                var lockHolder = ViewState.Services.Locks.GetLock(LockedObjectsToken, lockables);
                // Only a successful lock is registered with the state; a failed lock refuses
                // navigation.
                if (lockHolder.IsSuccessLock)
                {
                    AddLockHolder(lockHolder);
                }

                if (!lockHolder.IsSuccessLock)
                {
                    return false;
                }
            }

            cafeSessionInfoModel = AddDisposable(ViewState.ModelFactory.GetCafeSessionInfo(cafeSession, ViewState.ModelFactory.CafeSetup.CafeSessionSettings, relatedEntities, LockedObjectsToken));
            closeCafeSessionWizardModel = AddDisposable(ViewState.ModelFactory.GetCloseCafeSessionWizard(ViewState.ModelFactory.CafeSetup.CafeSessionSettings, cafeSession.CashRegister));

            // This must run after the wizard model exists, because it may set the wizard's
            // OperationalDayWizardModel, which the controller creation below checks.
            TryOperationalDayWizardModelInit();

            closeCafeSessionModel = AddDisposable(ViewState.ModelFactory.GetCloseCafeSession(closeCafeSessionWizardModel, cafeSessionInfoModel));

            try
            {
                // The last argument tells the controller whether an operational day wizard was
                // attached. A SessionStepCanceledException while creating the controller cancels
                // the navigation.
                Controller = AddDisposable(ViewState.ControllerFactory.GetCloseCafeSession(closeCafeSessionModel, forceCloseCafeSessionMode, closeCafeSessionWizardModel.OperationalDayWizardModel != null));
            }
            catch (SessionStepCanceledException)
            {
                return false;
            }

            return true;
        }

        public override void Enter()
        {
            // Вызов Init здесь недопустим, т.к. прогресс-бар не успевает отрисоваться. Поэтому оставили его в AfterEnter()
            View = ViewState.ViewFactory.GetView<CloseCafeSessionView>(closeCafeSessionModel);
        }

        public override void AfterEnter()
        {
            base.AfterEnter();
            // Controller is assigned in BeforeEnterOverride, so this relies on that method having
            // returned true.
            Controller.Init();
        }

        public override void Exit(IScreenState screenState)
        {
            base.Exit(screenState);
            // Cleanup runs only when every cafe session is closed; otherwise the state exits with
            // no further changes.
            if (!ViewState.Services.CafeSessions.IsAllCafeSessionsClosed)
                return;
            ClearStartBookCashSums();
            DisableGoBack();
        }

        private static void ClearStartBookCashSums()
        {
            // #79697: Костыль на случай если не был удалён один или несколько проинициализированных стартовых остатков для кассы
            foreach (var sums in ViewState.Services.CashServer.ServerInfo.StartBookCashSums.ToList().Where(sums => !ViewState.Services.LocalDevices.CashRegisters.Select(c => c.Id).Contains(sums.CashRegisterId)))
            {
                // The ToList snapshot allows removal from the same collection during the loop.
                // Each entry whose register id matches no local cash register is removed.
                ViewState.Services.CashServer.ServerInfo.StartBookCashSums.Remove(sums);
            }
            // Server info is saved once after the loop, even when nothing was removed.
            ViewState.Services.CashServer.SaveServerInfo();
        }

        private void TryOperationalDayWizardModelInit()
        {
            Log.Debug(confirmEmployeeAttendancesOnSessionClosing ? "Confirm employee attendances on session closing ON" : "Confirm employee attendances on session closing OFF");

            // When confirmation on closing is off, no operational day wizard is attached.
            if (!confirmEmployeeAttendancesOnSessionClosing)
            {
                return;
            }

            // The wizard is attached only for OnlyClosingCafeSessions. Any other result means some
            // register still has an open session, so information about those registers is shown
            // instead.
            if (cashRegistersInfo.VerifyAttendanceResult == VerifyAttendanceResult.OnlyClosingCafeSessions)
            {
                // When the server is unavailable an error is shown, but navigation continues
                // without the wizard.
                if (!ViewState.ModelFactory.EnvironmentInfo.IsServerAvailable)
                {
                    Log.Warn("Server unavailable.");
                    ViewState.MessageBox.ShowError(AttendanceLocalResources.ServerUnavailable);
                    return;
                }

                closeCafeSessionWizardModel.OperationalDayWizardModel = AddDisposable(ViewState.ModelFactory.GetOperationalDayWizard());
            }
            else
            {
                Log.Warn("Exists open cafe session. Verification attendances will not be.");
                var message = ViewState.Services.CafeSessions.GetCafeSessionInfo(cashRegistersInfo.CashRegistersNamesWithOpenCafeSessions);
                // The info box appears only if the session info text is non-empty.
                if (!string.IsNullOrEmpty(message))
                    ViewState.MessageBox.ShowInfo(message);
            }
        }

        public override void NotifyScreenChanged()
        {
            // Notifies API extensions that the close-session screen changed for this register.
            ViewState.Services.ApiExtensions.Notifications.NotifyOnCloseCafeSessionScreenChanged(cafeSession.CashRegister);
        }
    }
}
