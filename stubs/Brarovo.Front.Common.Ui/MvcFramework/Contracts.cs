// Stand-in for the product's MVC framework contracts that this program's own classes implement (view manager, message box, main controller,
// print manager, permission checker, background runner, user interaction, settings step, model keepers).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Brarovo.CashServer.Services.Data;
using Brarovo.Data;
using Brarovo.Deployment;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.MessageBox;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.MvcFramework;

namespace Brarovo.Front.Common.Ui.MvcFramework
{
    public interface IMessageBoxBase
    {
    }

    public interface IMessageBox : IMessageBoxBase
    {
        DialogResult Show(string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, bool canShowAtShutdown = false, TimeSpan? autoCloseTimeout = null, string okBtnText = null, string cancelBtnText = null, string retryBtnText = null, string ignoreBtnText = null, string yesBtnText = null, string noBtnText = null, string closeBtnText = null, string reason = null);
        IAuthData ShowCheckPermissions(IEnumerable<Permission> permissions, bool showConfirmPopupAnyway, PermissionsCheckMode checkMode = PermissionsCheckMode.Some, string cancelBtnText = null);
        IAuthData ShowCheckPermissions(IEnumerable<Permission> permissions, string description, PermissionsCheckMode checkMode = PermissionsCheckMode.Some);
        IAuthData ShowCheckPermission(Permission permission);
        IAuthData ShowCheckPermission(Permission permission, bool showConfirmPopupAnyway, bool ignoreNeverConfirmPermissionSetting = false, string cancelBtnText = null);
        IAuthData ShowCheckPermission(Permission permission, string action, string title, bool allowCurrentUser, bool showConfirmPopupAnyway);
        IAuthData ShowCheckPermission(Permission permission, string description);
        void ShowError(string message, string closeBtnText = null);
        void ShowWarning(string warning, bool canShowAtShutdown = false, TimeSpan? autoCloseTimeout = null, string okBtnText = null, string autoCloseReason = null);
        void ShowInfo(string message, string okBtnText = null);
        void ShowOk(string message, string title, bool canShowAtShutdown = false, TimeSpan? autoCloseTimeout = null, string okBtnText = null, string reason = null);
        bool ShowOkCancel(string message, string title, string okBtnText = null, string cancelBtnText = null);
        bool? ShowConfirmSignature();
        bool ShowYesNo(string message, string title, string yesBtnText = null, string noBtnText = null);
        bool ShowVariant1Variant2(string text, string caption, string variant1, string variant2);
        bool ShowVariant1Variant2AutoCloseWithReason(string text, string title, string first, string second, string cancelReason = null, TimeSpan? autoCloseTimeout = null, bool? defaultResultCancel = false);
    }

    public interface IOrderEditState
    {
    }

    /// <summary>The kind of screen the view manager shows; editing an order is one category under both names.</summary>
    public enum ScreenCategory
    {
        Unknown,
        Authorization,
        Blocking,
        Order,
        OrderEditing = Order,
        Payment,
        Delivery,
        Tabs
    }

    public interface IViewManagerBase
    {
        IMessageBox MessageBox { get; }
    }

    public interface IPermissionChecker
    {
        bool IsSilent { get; }
        IUser User { get; }
        bool UserAllowed(Permission permission);
        IAuthData CheckPermission(Permission permission, bool force = false);
        IAuthData CheckPermission(Permission permission, string description);
    }
}

namespace Brarovo.Front.Common.MvcFramework
{
    public interface IViewManagerForApi
    {
    }
}

namespace Brarovo.Front.Controllers.Core.Interfaces
{
    public interface IViewManager : IViewManagerBase, IViewManagerForApi
    {
        IPermissionChecker PermissionChecker { get; }
        ScreenCategory CurrentScreenCategory { get; }
        void ExecuteWithProgressBar(Action action, string message, IObservable<string> messages = null, bool canShowAtShutdown = false);
        // Without a default for canShowAtShutdown: a parameterless anonymous method then means the Action overload.
        void ExecuteWithProgressBar(Action<Action<string>> action, string message, bool canShowAtShutdown);
        TResult ExecuteWithProgressBar<TResult>(Func<Task<TResult>> funcTask, string message, IObservable<string> messages = null, bool canShowAtShutdown = false);
        TResult ExecuteWithProgressBar<TResult>(Func<TResult> func, string message, IObservable<string> messages = null, bool canShowAtShutdown = false);
        void ExecuteWithProgressBar(Task task, string message, IObservable<string> messages = null);
        TResult ExecuteWithProgressBar<TResult>(Task<TResult> task, string message, IObservable<string> messages = null, bool canShowAtShutdown = false);
        IDisposable TryGetLicenseConnection(bool showErrorMessage, params int[] moduleIds);
        void LockUI();
        void LockUiByTimer();
        void TryCompleteLockUI();
        bool TryClosePopups();
        bool TryNavigateToShutdownState();
        void NavigateToLoadingState();
        bool NavigateToTabsByWaiter(bool keepCurrentStateInHistory = true);
        void NavigateBack();
        void DisableGoBack();
        void LeaveOrderEditScreen();
        void ResetViewCache();
        void ShowMessagesPopup();
        void ShowFrontStatusPopup();
        void ShowCookedProductsPopup();
        void ShowUpdateProgressPopup(DeploymentUpdateContext context);
        bool ShowMainCashUnavialiableWindow();
        void ShowKitchenProductsScreen(bool keepCurrentStateInHistory);
        void ShowErrorReport(IMainWindow mainWindow, string exception, string previousSteps, int hResult);
        DateTime? ShowDateTimePopup(DateTime time, string title);
        DateTime? ShowDateTimePopup(DateTime time, string title, DateTime minDate);
        DateTime? ShowDateTimePopup(DateTime time, string title, DateTime minDate, string errMsg);
        DateTime? ShowDateTimePopup(DateTime time, string title, DateTime minDate, DateTime maxDate, string okBtnText = null, string cancelBtnText = null);
        DateTime? ShowDatePopup(DateTime selectedDate);
        DateTime? ShowDatePopup(DateTime selectedDate, DateTime minDate);
        DateTime? ShowDatePopup(DateTime selectedDate, DateTime minDate, DateTime maxDate);
        DateTime? ShowDatePopup(DateTime selectedDate, string title, DateTime minDate, DateTime maxDate, string okBtnText = null, string cancelBtnText = null);
        DateTime? ShowDateNumpadPopup(DateTime selectedDate, string title = null, string okBtnText = null, string cancelBtnText = null);
        Maybe<TObj> ShowChooserPopup<TObj>(IChooserModel<TObj> model, string title, object help = null);
    }

    public interface IMainControllerBase
    {
    }

    public interface IMainController : IMainControllerBase
    {
        IMainWindow MainWindow { get; }
        bool StopRequested { get; }
        bool IsLogoutSuspended { get; }
        IDisposable SuspendLogoutTimer();
        IDisposable DisableLogout();
        IDisposable DisableServerStopping();
        void StartLogoutTimer();
        void TryStopServer(Action afterStop);
        void DebugProcessKey(KeyEventArgs e);
        bool CheckAppClosingWhilePreparingToUpgrade();
    }

    public interface IPrintManagerCore
    {
    }

    public interface IPrintManager : IPrintManagerCore
    {
        void InitStimulsoftReports();
    }

    public interface IBackgroundRunner
    {
        void Run(Action<Action<string>, bool> action, string message);
        T Run<T>(Func<IObserver<string>, bool, T> func, string message);
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces
{
    public interface IModelStateKeeper<out TModel> : IDisposable, INotifyPropertyChanged
    {
        TModel State { get; }
        void ResetToInitialState();
    }
}

namespace Brarovo.Front.Common.Ui.MVCFramework.ModelInterfaces.StateKeepers
{
    public interface IReturnProductsModelStateKeeper : Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.IModelStateKeeper<Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.IReturnProductsModel>
    {
    }
}

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings
{
    public interface ISettingsStepState : IDisposable
    {
        ISettingsStepModelBase Model { get; }
        void OnEnterStep();
        void OnLeaveStep();
    }
}

namespace Brarovo.Front.Common.Ui
{
    public static class MainControllerInstance
    {
        public static Brarovo.Front.Controllers.Core.Interfaces.IMainController Instance { get; set; }
    }
}
