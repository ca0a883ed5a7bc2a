/*
 * Hosts the terminal's main window: its top bar with version, user name, clock and online/offline
 * signal, its hotkeys, and the hooks that shut the application down. Connection-state updates from
 * the RMS connection arrive on other threads, are marshalled to the UI thread, and a BadVersion
 * result triggers a one-time server stop, update popup and shutdown. Window closing is always
 * cancelled, and the real exit happens only in the callback handed to the controller's
 * TryStopServer. A Ctrl+Alt+F10 hotkey toggles an "exclusive mode" by writing or deleting this
 * executable's path as the per-user Winlogon Shell value. Once loaded, the window refreshes its
 * top bar on every tick of the shared Ticker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using log4net;
using Microsoft.Win32;
using Brarovo.CashServer.Data;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.CashServer.Services.ServiceProviders.ConnectionScanner;
using Brarovo.Data;
using Brarovo.Deployment;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.DependencyInjection;
using Brarovo.Framework.Common.Extensions;
using Brarovo.Framework.Common.Helpers;
using Brarovo.Front.Common;
using Brarovo.Front.Common.Core;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.Resources.Theme;
using Brarovo.Front.Common.Ui.UserControls;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Localization.Resources;
using Brarovo.Telemetry;

namespace Brarovo.Front.Main
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Window, IMainWindow
    {
        private static readonly ILog Log = LogFactory.Instance.GetLogger<MainWindow>();

        /// <summary>
        /// Per-user Winlogon key; its Shell value names the program started as the user's shell,
        /// and exclusive mode is judged by whether it holds this process's executable path.
        /// </summary>
        private const string ShellKey = @"Software\Microsoft\Windows NT\CurrentVersion\Winlogon";
        private const string ShellValue = "Shell";

        /// <summary>
        /// Reused buffer for the clock text; cleared and rebuilt on every refresh, and only touched
        /// on the UI thread because UpdateTopBar marshals there first.
        /// </summary>
        private readonly StringBuilder dateTimeString = new StringBuilder();
        /// <summary>
        /// Resolved once per type from the DI container, so changing the setting needs a restart to
        /// affect OnCreateAutomationPeer.
        /// </summary>
        private static readonly bool UseUiAutomationPeer = DiHelper.Container.Resolve<IApplicationHelper>().UseUiAutomationPeer;
        /// <summary>
        /// Static and never reset, so the update-and-exit sequence can start at most once per
        /// process, however many BadVersion results arrive.
        /// </summary>
        private static bool versionUpdateStarted = false;
        /// <summary>
        /// A plain flag rather than a counter: disposing any token from PauseHotkeys turns hotkeys
        /// back on, even if another pause is still outstanding.
        /// </summary>
        private bool pauseHotkeys = false;
        /// <summary>
        /// Guards MainWindow_Closing against re-entry only while its synchronous part runs; the
        /// finally block clears it again.
        /// </summary>
        private bool isClosing;
        /// <summary>
        /// Serializes connection-status handling across the threads that publish RMS connection
        /// states.
        /// </summary>
        private readonly object connectionStatusSyncObj = new object();

        public MainWindow()
        {
            InitializeComponent();
            // Debug window mode restores a normal window, but HideWindowOnStart is applied after
            // it and wins, leaving the window minimized when both are set.
            if (ServiceFactory.Instance.Config.DebugMode && ServiceFactory.Instance.Config.CashServerDebugConfig.WindowMode)
            {
                WindowState = WindowState.Normal;
            }
            if (ServiceFactory.Instance.Config.HideWindowOnStart)
            {
                WindowState = WindowState.Minimized;
            }

            var versionStr = " v. " + EnvironmentHelper.GetMainVersion();
            Title += versionStr;
            txtVersion.Text = versionStr;

            Loaded += MainWindow_Loaded;
            KeyDown += MainWindow_KeyDown;
            Closing += MainWindow_Closing;
            SizeChanged += MainWindow_SizeChanged;

            // Item1 is the connection status and Item2 the connection result; each published state
            // is forwarded to OnConnectionStatusChanged.
            ServiceFactory.Instance.RmsConnection.CurrentState.Subscribe(x =>
            {
                OnConnectionStatusChanged(x.Item1, x.Item2);
            });
            
            if (!ServiceFactory.Instance.Config.CashServerConfig.ShowMinimizeButton)
            {
                btnMinimize.Visibility = Visibility.Collapsed;
            }
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is always cancelled here; the window goes away only when the TryStopServer
            // callback calls Application.Current.Shutdown.
            e.Cancel = true;
            
            if (isClosing)
                return;
            
            isClosing = true;
            try
            {
                // If the controller's upgrade check returns false, nothing else happens and the
                // window stays open.
                if (!MainControllerInstance.Instance.CheckAppClosingWhilePreparingToUpgrade()) 
                    return;
                
                MainControllerInstance.Instance.TryStopServer(() =>
                {
                    Log.Info("Terminal shutdown.");
                    Application.Current.Shutdown();
                });
            }
            finally
            {
                isClosing = false;
            }
        }

        private static void RunInstallerAndExit()
        {
            // The flag is set before stopping the server, so a second BadVersion arriving while
            // the stop is in progress returns at once.
            if (versionUpdateStarted) return;
            versionUpdateStarted = true;

            MainControllerInstance.Instance.TryStopServer(() =>
            {
                var messageBox = Controller.ViewManager.MessageBox;
                // With a reboot pending only a warning is shown and no update popup opens; the
                // application still shuts down below in both branches.
                if (InstallerHelper.IsSystemRebootPending)
                {
                    Log.Info("System reboot is pending");
                    messageBox.ShowWarning(CommonUILocalResources.SystemPendingRestartMessage);
                }
                else
                {
                    var timeout = GlobalConsts.AutoRestartWarningMessageTimeout;
                    // The message receives the timeout as whole seconds, and the same TimeSpan
                    // auto-closes the warning box.
                    var message = string.Format(UpdateProgressLocalResources.UpdateVersionMessageWithTimeout,
                        (int)timeout.TotalSeconds);
                    messageBox.ShowWarning(message, autoCloseTimeout: timeout);

                    var serverUrl = ServiceFactory.Instance.Config.CashServerConfig.ServerUrl;
                    var deploymentUpdate = ServiceFactory.Instance.Config.CashServerConfig.DeploymentUpdate;

                    Log.Info("Starting deployment update");
                    // The update context is built from the configured server URL and
                    // deployment-update settings, with the credential explicitly null.
                    Controller.ViewManager.ShowUpdateProgressPopup(new DeploymentUpdateContext(serverUrl, deploymentUpdate)
                    {
                        Credential = (NetworkCredential)null
                    });
                }

                Log.Info("Shutting down for upgrade...");
                if (Application.Current != null)
                {
                    Application.Current.Shutdown();
                }
            });
        }

        private void OnConnectionStatusChanged(ConnectionStatus connectionStatus, ConnectionResult result)
        {
            lock (connectionStatusSyncObj)
            {
                // A metric is recorded for every non-Ok status, including repeats of the same
                // failure.
                if (connectionStatus != ConnectionStatus.Ok)
                {
                    BrarovoMetrics.Record("ConnectionServerFailed");
                }

                // Invoke is synchronous, so the calling thread holds the lock until the UI thread
                // has applied this status; updates are therefore applied one at a time in arrival
                // order.
                Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                {
                    // BadVersion starts the update-and-exit path but still falls through to
                    // refresh the online/offline signals.
                    if (result == ConnectionResult.BadVersion)
                    {
                        Log.Info(CommonUILocalResources.WrongVersion);
                        RunInstallerAndExit();
                    }

                    // Exactly one of the two signals is visible: online for Ok, offline for any
                    // other status.
                    signalOnline.Visibility = connectionStatus == ConnectionStatus.Ok ? Visibility.Visible : Visibility.Collapsed;
                    signalOffline.Visibility = connectionStatus != ConnectionStatus.Ok ? Visibility.Visible : Visibility.Collapsed;
                }));
            }
        }

        public Panel MainPanel
        {
            get { return mainPanel; }
        }

        public Grid MainGrid
        {
            get { return mainGrid; }
        }

        public GlassPane GlassPane
        {
            get { return ctlGlassPane; }
        }

        public GlassPane TransparentGlassPane
        {
            get { return transparentGlassPane; }
        }

        /// <summary>
        /// Sets the pause flag and returns a token whose Dispose clears it, so callers can wrap a
        /// pause in a using block.
        /// </summary>
        public IDisposable PauseHotkeys()
        {
            pauseHotkeys = true;

            return Disposable.Create(() => pauseHotkeys = false);
        }

        public void SetCookedProductsModel(ICookedProductsModel cookedProducts)
        {
            // A null model is rejected rather than clearing the notification's DataContext.
            if (cookedProducts == null)
            {
                throw new ArgumentNullException(nameof(cookedProducts));
            }
            brdCookedProductsNotification.DataContext = cookedProducts;
        }
        
        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // While paused, no hotkey is handled and the key is not forwarded to the controller's
            // debug processing either.
            if (pauseHotkeys)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.F3:
                    // F3 toggles between Normal and Maximized; a minimized window is also restored
                    // to Normal, because any state other than Normal switches to Normal.
                    SwitchWindowState();
                    e.Handled = true;
                    break;
                case Key.F7:
                    ShowActionLogPopup();
                    e.Handled = true;
                    break;
                // With Alt held, WPF reports Key.System and puts the real key in SystemKey, so
                // Ctrl+Alt+F10 has to be detected here.
                case Key.System:
                {
                    if (e.SystemKey == Key.F10 && KeyboardHelper.IsCtrlPressed && KeyboardHelper.IsAltPressed)
                    {
                        SwitchExclusiveMode();
                        e.Handled = true;
                    }
                    break;
                }
            }

            // Every unpaused key reaches the controller's debug handler, including keys already
            // marked handled above.
            MainControllerInstance.Instance.DebugProcessKey(e);
        }

        /// <summary>
        /// Lazy depth-first, pre-order walk of the visual tree: each matching child is yielded
        /// before its own descendants, and a null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null)
            {
                yield break;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                var childAsT = child as T;
                if (childAsT != null)
                {
                    yield return childAsT;
                }

                foreach (T childOfChild in FindVisualChildren<T>(child))
                {
                    yield return childOfChild;
                }
            }
        }

        private void SwitchWindowState()
        {
            WindowState = WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
        }

        private void ShowActionLogPopup()
        {
            var actionLogStrings = ActionLog.Instance.GetLogStrings();
            try
            {
                // The log is joined with newline characters and copied to the clipboard; a COM
                // failure from the clipboard is logged and the popup still opens.
                Clipboard.SetText(string.Join("\n", actionLogStrings));
            }
            catch (COMException ex)
            {
                Log.Error("Can't copy action log strings to clipboard", ex);
            }
            ShowDebugInfoPopup("Action log", Key.F7, actionLogStrings);
        }

        internal void ShowDebugInfoPopup(string title, Key closeKey, params string[] entries)
        {
            // A modal tool window owned by this one, sized to its list but never taller than the
            // main window's current height; the empty Style replaces the themed list style.
            var window = new Window
            {
                Content = new ListBox
                {
                    ItemsSource = entries,
                    Style = new Style(),
                    Margin = new Thickness(10),
                    BorderThickness = new Thickness(0)
                },
                Owner = this,
                Width = Double.NaN,
                SizeToContent = SizeToContent.WidthAndHeight,
                MaxHeight = ActualHeight,
                MinHeight = 80,
                MinWidth = 80,
                WindowStyle = WindowStyle.ToolWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false,
                Title = title
            };
            // Setting DialogResult on a window shown with ShowDialog closes it, so Escape or the
            // key that opened the popup dismisses it.
            void WindowOnKeyDown(object _, KeyEventArgs args)
            {
                if (args.Key == Key.Escape || args.Key == closeKey)
                    window.DialogResult = true;
            }
            window.KeyDown += WindowOnKeyDown;
            window.ShowDialog();
        }

        private static void SwitchExclusiveMode()
        {
            // If the check itself fails it reports an error and returns false, so an attempt to
            // set exclusive mode follows.
            if (IsExclusiveMode())
            {
                CancelExclusiveMode();
                return;
            }
            MakeExclusiveMode();
        }

        private static RegistryKey GetExclusiveModeRegistryKey(bool writable)
        {
            // Opens the Winlogon key under HKEY_CURRENT_USER, writable only for set and cancel; a
            // missing key becomes an exception that the callers turn into an error message.
            var key = Registry.CurrentUser.OpenSubKey(ShellKey, writable);
            if (key == null)
            {
                throw new Exception("Registry key is null");
            }
            return key;
        }

        private static bool IsExclusiveMode()
        {
            try
            {
                var key = GetExclusiveModeRegistryKey(false);
                // True only when the Shell value exists and equals this executable's full path
                // exactly, using string.Equals, which is case-sensitive and ordinal.
                return key.GetValueNames().Contains(ShellValue) && GetProcessFileName().Equals((string)key.GetValue(ShellValue));
            }
            catch (Exception ex)
            {
                ExclusiveModeFailed("Can't get shell registry key", ex);
                return false;
            }
        }

        private static void MakeExclusiveMode()
        {
            try
            {
                var key = GetExclusiveModeRegistryKey(true);
                key.SetValue(ShellValue, GetProcessFileName());
                ExclusiveModeSucceed(CommonUILocalResources.ExclusiveModeSet);
            }
            catch (Exception ex)
            {
                ExclusiveModeFailed("Can't make exclusive mode", ex);
            }
        }

        private static void CancelExclusiveMode()
        {
            try
            {
                var key = GetExclusiveModeRegistryKey(true);
                // The false argument makes a missing Shell value a no-op instead of an error.
                key.DeleteValue(ShellValue, false);
                ExclusiveModeSucceed(CommonUILocalResources.ExclusiveModeCanceled);
            }
            catch (Exception ex)
            {
                ExclusiveModeFailed("Can't cancel exclusive mode", ex);
            }
        }

        private static string GetProcessFileName()
        {
            return Process.GetCurrentProcess().MainModule.FileName;
        }

        private static void ExclusiveModeSucceed(string message)
        {
            Controller.ViewManager.MessageBox.ShowInfo(message);
        }

        private static void ExclusiveModeFailed(string logMessage, Exception ex)
        {
            // The error box is shown even when no exception is passed; only the logging depends on
            // it.
            if (ex != null)
            {
                Log.Error(logMessage, ex);
            }
            Controller.ViewManager.MessageBox.ShowError(CommonUILocalResources.ExclusiveModeFailed);
        }

        /// <summary>
        /// Static handler: it reaches the window through the main controller instead of the sender,
        /// subscribes it to the shared per-second Ticker, and fills the top bar at once so it is
        /// not blank until the first tick.
        /// </summary>
        private static void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            ((App)Application.Current).OnMainWindowLoaded();

            var mainWindow = (MainWindow)MainControllerInstance.Instance.MainWindow;
            Ticker.Instance.SecondElapsed += mainWindow.OnTickerChanged;
            mainWindow.UpdateTopBar(DateTime.Now);
        }

        private void SetDateTime(DateTime dt)
        {
            var culture = CultureInfo.CurrentUICulture;
            dateTimeString.Remove(0, dateTimeString.Length);
            // Three spaces separate date and time; for 5 March 2024 at 14:07 this yields "05.03.24
            // 14:07".
            dateTimeString.AppendFormat(culture, "{0:dd.MM.yy   HH:mm}", dt);
            dateTimeString[0] = Char.ToUpper(dateTimeString[0], culture);
            // Upper-cases the character after each separator, skipping it by advancing i; in
            // "05.03.24   14:07" the spaces at indexes 8 and 10 lead to indexes 9 and 11 being
            // upper-cased, and the digits stay unchanged.
            for (int i = 1; i < dateTimeString.Length; i++)
            {
                if (Char.IsSeparator(dateTimeString[i]))
                {
                    ++i;
                    dateTimeString[i] = Char.ToUpper(dateTimeString[i], culture);
                }
            }
            txtDateTime.Text = dateTimeString.ToString();
        }

        private void OnTickerChanged(object sender, TickerEventArgs e)
        {
            UpdateTopBar(e.SignalTime);
        }

        private void UpdateTopBar(DateTime dt)
        {
            // Ticker events arrive off the UI thread; the call is requeued on the dispatcher with
            // the same time so the text controls are only touched on the UI thread.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action<DateTime>)UpdateTopBar, dt);
                return;
            }

            // With no active session the user name shows as empty.
            txtUserName.Text = ServiceFactory.Instance.CurrentUser.ActiveSession?.User.Name ?? String.Empty;
            SetDateTime(dt);
        }

        //Обработчик событий открытия окна MessagesPopup
        private void btnMessagesOpen_Click(object sender, RoutedEventArgs e)
        {
            Controller.ViewManager.ShowMessagesPopup();
        }

        //Обработчик событий закрытия окна MessagesPopup
        private void btnListMessagesClose_Click(object sender, RoutedEventArgs e)
        {
            Events.OnMessagesClose(sender);
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void mainWindow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // When click counting is enabled, double and further clicks are marked handled in the
            // preview phase so no child control receives them; single clicks pass through.
            if (!ServiceFactory.Instance.Config.CashServerConfig.EnableMouseClickCount)
            {
                return;
            }
            if (e.ClickCount > 1)
            {
                e.Handled = true;
            }
        }

        private void btnCallAccept_Click(object sender, RoutedEventArgs e)
        {
            Events.OnCallAccept(sender);
        }

        private void btnCallHangUp_Click(object sender, RoutedEventArgs e)
        {
            Events.OnCallHangUp(sender);
        }

        private void btnPbxMute_Click(object sender, RoutedEventArgs e)
        {
            Events.OnPbxMicrophoneMute(sender);
        }

        private void btnPbxUnmute_Click(object sender, RoutedEventArgs e)
        {
            Events.OnPbxMicrophoneUnmute(sender);
        }

        private void btnShowCookedProductsList_Click(object sender, RoutedEventArgs e)
        {
            Events.OnCookedProductsPopupShow(sender, e);
        }

        private void btnHideCookedProductsNotification_Click(object sender, RoutedEventArgs e)
        {
            Events.OnCookedProductsNotificationClose(sender, e);
        }

        private void TopBarVersion_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            Events.OnShowFrontStatus(sender, routedEventArgs);
        }
        
        private void TopBarMessageIcon_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            Events.OnShowMessages(sender, routedEventArgs);
        }

        private static void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Both view and theme caches are dropped on every resize, so anything cached at the
            // old size is rebuilt.
            Controller.ViewManager.ResetViewCache();
            ThemeManager.ResetCache();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Unless real automation peers are enabled, a single lazily created peer is returned
            // for the window, exposing it to UI automation clients as one named Window with no
            // children.
            return UseUiAutomationPeer ? base.OnCreateAutomationPeer() : emptyAutomationPeer ?? (emptyAutomationPeer = new CustomWindowAutomationPeer(this));
        }

        private sealed class CustomWindowAutomationPeer : FrameworkElementAutomationPeer
        {
            public CustomWindowAutomationPeer(FrameworkElement owner)
                : base(owner)
            {
            }

            protected override string GetNameCore()
            {
                return nameof(CustomWindowAutomationPeer);
            }

            protected override AutomationControlType GetAutomationControlTypeCore()
            {
                return AutomationControlType.Window;
            }

            private static readonly List<AutomationPeer> EmptyChildren = new List<AutomationPeer>();

            protected override List<AutomationPeer> GetChildrenCore()
            {
                // One shared empty list serves every call, so automation clients see none of the
                // window's content.
                return EmptyChildren;
            }
        }

        private AutomationPeer emptyAutomationPeer;
    }
}
