/*
 * Runs the front application's lifetime on the UI thread. GoToStart waits for the cash server
 * started event. OnCashServerStarted then checks the license and point-of-sale setup, wires up
 * card input, subscriptions and polling, and opens either the KDS screen or a locked UI. An idle
 * timer closes order editing and locks the UI, and counters and disposable tokens can suspend it.
 * Stopping always goes through TryStopServer, which keeps the first after-stop action, waits while
 * any DisableServerStopping token is held, and then tears down plugins, controllers, model and
 * subscriptions before running that action.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using log4net;
using Microsoft.Win32;
using Brarovo.CashServer.Agent.Print;
using Brarovo.CashServer.Configs;
using Brarovo.CashServer.Data.Interfaces.Services.Config;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.CashServer.Services.Upgrade;
using Brarovo.Common.Ui;
using Brarovo.Data;
using Brarovo.Front.Common;
using Brarovo.Front.Common.Core;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Popups;
using Brarovo.Front.Controllers;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Controllers.Core.Extensions;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Model;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.CardProcessor;
using Brarovo.Framework.Common.DependencyInjection;
using Brarovo.Framework.Common.Helpers;
using Brarovo.Input.Processors;
using Brarovo.Telemetry;
using KeyboardHelper = Brarovo.Framework.Common.Helpers.KeyboardHelper;

namespace Brarovo.Front.Main
{
	/// <summary>
	/// Dispose only ends the activity and the ticker; the subscriptions, plugins, controllers and
	/// model are released by the stop sequence in TryStopServer.
	/// </summary>
	internal sealed class MainController : IDisposable, IMainController
	{
		static readonly ILog Log = LogFactory.Instance.GetLogger<MainController>();

		/// <summary>
		/// Started in GoToStart and read at the end of OnCashServerStarted to log how long startup
		/// took.
		/// </summary>
		readonly Stopwatch startupStopwatch = new Stopwatch();
		/// <summary>
		/// Starts as today, so the first version flush happens only once the date has moved past
		/// the startup day.
		/// </summary>
		static DateTime versionWritingInLogDate = DateTime.Today;
		/// <summary>
		/// Blocks a second F5 card chooser while one is already open.
		/// </summary>
		static bool isDebugSlideCardOpen;

		public ICardProcessor CardProcessor { get; } = Controllers.CardProcessor.Instance;
		/// <summary>
		/// Calls OnLogoutTimerElapsed; its Suspend tokens are also handed out by SuspendLogoutTimer
		/// and DisableLogout.
		/// </summary>
		readonly IdleTimer logoutTimer;
		MainWindow mainWindow;

		/// <summary>
		/// Holds the unsubscriptions made in OnCashServerStarted, so they are undone when
		/// TryStopServer disposes it.
		/// </summary>
		readonly CompositeDisposable subscriptions = new CompositeDisposable();

		/// <summary>
		/// Non-null only while at least one token from DisableServerStopping is outstanding; while
		/// it is set, TryStopServer defers.
		/// </summary>
		RefCountDisposable preventStopDisposable;
		/// <summary>
		/// The first action passed to TryStopServer; once set it is not replaced, and StopRequested
		/// is true.
		/// </summary>
		Action afterStopAction;
		/// <summary>
		/// Number of unreleased DisableLogoutCore tokens; any non-zero value makes
		/// IsLogoutSuspended true.
		/// </summary>
		int suspendLogoutCounter;

		readonly DispatcherTimer cashServerUpdateErrorCheckTimer;
		readonly BrarovoActivity mainApplicationActivity;

		public MainController()
		{
			logoutTimer = new IdleTimer(OnLogoutTimerElapsed);

			Ticker.Instance.MinuteElapsed += TickerMinuteElapsed;

			// After a failed update the message shows at once, then repeats on each 4-hour tick
			// until a successful update stops the timer.
			cashServerUpdateErrorCheckTimer = new DispatcherTimer { Interval = TimeSpan.FromHours(4) };
			cashServerUpdateErrorCheckTimer.Tick += (o, i) => ShowCashServerUpdateError();

			SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
			SystemEvents.SessionEnding += SystemEvents_SessionEnding;

			// The activity may be null, which is why every later use goes through the
			// null-conditional operator.
			mainApplicationActivity = BrarovoActivity.TryStartActivity("braratroFront", false);
		}

		static void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
		{
			Log.InfoFormat("Windows user session is ended. Probably terminal was powered off. Reason {0}", e.Reason);
		}

		static void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
		{
			Log.InfoFormat("Windows power mode changed to {0}.", e.Mode);
		}

		/// <summary>
		/// Runs once a minute. If startup was on day D, the first tick after midnight flushes
		/// versions and moves the date to D+1, so versions are written at most once per calendar
		/// day.
		/// </summary>
		static void TickerMinuteElapsed(object sender, TickerEventArgs e)
		{
			//Пишем в лог версии только после полуночи
			if (DateTime.Today > versionWritingInLogDate)
			{
				Services.CashServer.FlushVersionsToLog();
				versionWritingInLogDate = DateTime.Today;
			}
		}

		public bool StopRequested => afterStopAction != null;
		public bool Stopping { get; private set; }

		public void SetMainWindow(MainWindow mainWnd)
		{
			mainWindow = mainWnd;
		}

		/// <summary>
		/// KeyLock sessions get a no-op token, because OnLogoutTimerElapsed already returns early
		/// for them and never locks by idle time.
		/// </summary>
		public IDisposable SuspendLogoutTimer()
		{
			var session = Services.CurrentUser.ActiveSession;
			return session != null && session.AuthType == AuthType.KeyLock ? Disposable.Empty : logoutTimer.Suspend();
		}

		//Отключает автоматическую блокировку интерфейса. Не отключает возможность явного вызова обработчиков Lock Press и логаута по Lock PIN.
		public IDisposable DisableLogout()
		{
			UiDispatcher.VerifyAccess();
			// The counter token must be taken on the UI thread. The composite returned below
			// releases it together with the key-lock event suspension (KeyLock session) or the
			// timer suspension (other cases).
			var logoutLock = DisableLogoutCore();
			var lockSuspend = Services.CurrentUser.ActiveSession != null && Services.CurrentUser.ActiveSession.AuthType == AuthType.KeyLock
				? Services.KeyLockProcessor.SuspendEvents()
				: logoutTimer.Suspend();
			return new CompositeDisposable(logoutLock, lockSuspend);
		}

		public bool IsLogoutSuspended => suspendLogoutCounter != 0;

		/// <summary>
		/// Отключает возможность лока и деактивации сеансов стюарда по кейлоку экрана, где это возможно.
		/// Может дизейблиться несколько раз.
		/// </summary>
		IDisposable DisableLogoutCore()
		{
			// Each call adds one. Each returned token subtracts one when disposed, and then lets
			// the view manager try to complete a UI lock.
			suspendLogoutCounter++;
			return Disposable.Create(() =>
			{
				suspendLogoutCounter--;
				ViewManager.TryCompleteLockUI();
			});
		}

		/// <summary>
		/// The first call wraps a clean-up action in a RefCountDisposable, and every call returns a
		/// dependent handle. Example: two callers hold handles and a stop is requested. Releasing
		/// the first handle does nothing. Releasing the second clears the field and queues
		/// TryStopServer.
		/// </summary>
		public IDisposable DisableServerStopping()
		{
			UiDispatcher.VerifyAccess();
			if (preventStopDisposable == null)
				preventStopDisposable = new RefCountDisposable(Disposable.Create(() =>
				{
					UiDispatcher.VerifyAccess();
					preventStopDisposable = null;
					if (afterStopAction != null)
						UiDispatcher.ExecuteAsync(TryStopServer);
				}));
			// Disposing the primary straight away means the clean-up runs as soon as the last
			// handed-out handle is released; calling it again on later calls has no effect.
			using (preventStopDisposable)
				return preventStopDisposable.GetDisposable();
		}

		public void DebugProcessKey(KeyEventArgs e)
		{
			// Active only in debug mode. F5 imitates a card swipe, F6 shows lock counts and
			// Shift+F6 shows lock groups; F6 with any other modifiers leaves the key unhandled.
			if (!Services.Config.DebugMode)
				return;

			switch (e.Key)
			{
				case Key.F5:
					DebugSlideCard();
					e.Handled = true;
					break;
				case Key.F6:
					switch (KeyboardHelper.Modifiers)
					{
						case KeyModifiers.None:
							ShowLocksStateDebugPopup();
							e.Handled = true;
							break;
						case KeyModifiers.Shift:
							ShowLockGroupsDebugPopup();
							e.Handled = true;
							break;
					}
					break;
			}
		}

		void ShowLocksStateDebugPopup()
		{
			// Each entry maps an entity id to its lock count, padded to two digits, so a count of
			// 3 shows as "x03", followed by the entity details.
			var locks = ((ILockServiceDebugInfoProvider)Services.Locks).GetCurrentLocksCounts();
			var strings = locks.Count == 0
				? "There are no current locks.".AsSequence()
				: locks.Select(pair => $"{pair.Key} : x{pair.Value:00} {GetEntityCustomDetails(pair.Key)}");
			mainWindow.ShowDebugInfoPopup("Locks state", Key.F6, strings.ToArray());
		}

		void ShowLockGroupsDebugPopup()
		{
			var locks = ((ILockServiceDebugInfoProvider)Services.Locks).GetCurrentLockGroups();
			// Each group becomes one line of its ids joined with ", ".
			var strings = locks.Length == 0
				? "There are no current locks.".AsSequence()
				: locks.Select(group => string.Join(", ", group.Select(id => id.ToString()).ToArray()));
			mainWindow.ShowDebugInfoPopup("Lock groups", Key.F6, strings.ToArray());
		}

		/// <summary>
		/// Returns an empty string when no synchronized entity has this id; otherwise it adds type
		/// and revision, plus number and result sum when the entity is an order.
		/// </summary>
		static string GetEntityCustomDetails(Guid entityId)
		{
			var result = string.Empty;
			var entity = Services.FrontEntities.TryGet<ISynchronizedFrontEntity>(entityId);
			if (entity != null)
			{
				result = $" [{entity.GetType()}], rev={entity.SyncRevision}";
				var order = entity as Brarovo.CashServer.Services.Data.Orders.IBaseOrder;
				if (order != null)
					result += $", №{order.Number}, sum={Services.Orders.GetResultSum(order)}";
			}
			return result;
		}

		static void DebugSlideCard()
		{
			if (isDebugSlideCardOpen)
				return;
			try
			{
				// The flag is set inside try so that finally clears it even if the chooser or the
				// card imitation throws.
				isDebugSlideCardOpen = true;
				using (var chooser = ModelFactory.GetChooser<MagnetTrackData>())
				{
					// Each configured debug card becomes an item whose value is the track data,
					// labelled with its key and value on two lines.
					Services.Config.CashServerDebugConfig.Cards.ForEach(card =>
						chooser.AddItem(card.Value, null, true, $"{card.Key}\n({card.Value})", false));

					var magnetTrackData = Controllers.Core.Controller.ViewManager.ShowChooserPopup(chooser, CommonLocalResources.ChooseCardToRollMessage).GetValueOrDefault();
					Controllers.CardProcessor.Instance.ImitateCardRolled(magnetTrackData);
				}
			}
			finally
			{
				isDebugSlideCardOpen = false;
			}
		}

		public void Dispose()
		{
			mainApplicationActivity?.Dispose();

			Ticker.Instance.MinuteElapsed -= TickerMinuteElapsed;
			Ticker.Instance.Stop();
		}

		public int UnhandledExceptionsCount { get; private set; }
		public string LastUnhandledException { get; private set; }

		public void StartLogoutTimer()
		{
			logoutTimer.Start();
		}

		/// <summary>
		/// Skipped when the timer is suspended, when auto logout is disabled by config, and for
		/// sessions locked by key: KeyLock or ExternalKey sessions, or, with no session, whenever
		/// the key-lock processor is active.
		/// </summary>
		void OnLogoutTimerElapsed()
		{
			if (logoutTimer.IsSuspended || Services.Config.DisallowAutoLogout || (Services.CurrentUser.ActiveSession == null
				? Services.KeyLockProcessor.IsActive //для сеанса официанта блокировка экрана привязана к бездействию по ключу
				: Services.CurrentUser.ActiveSession.AuthType == AuthType.KeyLock || Services.CurrentUser.ActiveSession.AuthType == AuthType.ExternalKey))
				return;

			var idleTimeSeconds = IdleTimeHelper.GetIdleTime().TotalSeconds;
			// Leaving order editing needs all of these: the F7 routine, the order-editing screen,
			// and idle time above OrderEditTimeout. It runs synchronously on the UI thread and
			// checks suspension again there.
			if (idleTimeSeconds > Services.Config.CashServerConfig.OrderEditTimeout && Services.Config.Routine == CashServerRoutine.F7 &&
				Controllers.Core.Controller.ViewManager.CurrentScreenCategory == ScreenCategory.OrderEditing)
				UiDispatcher.Execute(() =>
				{
					if (logoutTimer.IsSuspended)
						return;
					Controllers.Core.Controller.ViewManager.LeaveOrderEditScreen();
				});
			// Checked again after the synchronous UI step, so a suspension taken meanwhile also
			// prevents the lock.
			if (logoutTimer.IsSuspended)
				return;

			// A LogoutTime of zero or below turns idle locking off.
			if (Services.Config.CashServerConfig.LogoutTime <= 0) return;

			if (idleTimeSeconds < Services.Config.CashServerConfig.LogoutTime)
				return;

			// Example: with LogoutTime 120, 150 idle seconds queue the lock, while 90 seconds do
			// nothing until a later tick.
			UiDispatcher.ExecuteAsync(LogoutByTimer, DispatcherPriority.Normal);
		}

		void LogoutByTimer()
		{
			// Queued work runs later, so suspension is checked again before the timer stops and
			// the UI locks.
			if (logoutTimer.IsSuspended)
				return;

			logoutTimer.Stop();
			Controllers.Core.Controller.ViewManager.LockUiByTimer();

			// On a non-main terminal the lock re-evaluates the main cash connection, which shows
			// the unavailable window if it is down.
			if (!Services.MainCash.IsMainCash)
				ProcessConnectionStatus(Services.MainCash.IsConnected);
		}

		#region [ Unhandled exceptions ]

		public void UnhandledExceptionEventHandler(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			// Marking the exception handled keeps the dispatcher from ending the application; the
			// report is shown synchronously because this handler already runs on the UI thread.
			e.Handled = true;
			LogFactory.Instance.GetLogger<App>().Fatal("Unhandled exception", e.Exception);
			BrarovoActivity.SetFailureReason(e.Exception.Message);
			mainApplicationActivity?.RecordException(e.Exception);
			mainApplicationActivity?.Dispose();

			this.UnhandledException(e.Exception.ToString(), e.Exception.HResult);
		}

		public void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			var exception = (Exception)e.ExceptionObject;
			LogFactory.Instance.GetLogger<App>().Fatal("Unhandled exception", exception);
			BrarovoActivity.SetFailureReason(exception.Message);
			mainApplicationActivity?.RecordException(exception);
			mainApplicationActivity?.Dispose();

			// This handler can run off the UI thread, so the report is queued to the dispatcher.
			UiDispatcher.ExecuteAsync(UnhandledException, exception.ToString(), exception.HResult);
		}

		void UnhandledException(string exception, int hResult)
		{
			// The recent action-log steps are logged and also passed to the error report, to show
			// what led to the exception.
			var previousSteps = GetPreviousSteps();
			LogFactory.Instance.GetLogger<App>().Error("Previous steps" + Environment.NewLine + previousSteps);
			LastUnhandledException = exception;
			UnhandledExceptionsCount++;
			// A handler installed through OverrideUnhandledException replaces the error report
			// window.
			if (CustomUnhandledExceptionHandler != null) CustomUnhandledExceptionHandler(exception);
			else ViewManager.ShowErrorReport(mainWindow, exception, previousSteps, hResult);
		}

		Action<string> CustomUnhandledExceptionHandler { get; set; }

		static string GetPreviousSteps()
		{
			return ActionLog.Instance.GetLogStrings().Join(Environment.NewLine);
		}

		public IDisposable OverrideUnhandledException(Action<string> handler)
		{
			return new UnhandledExceptionOverrider(handler);
		}

		/// <summary>
		/// Only the first overrider clears the handler. Example: A is created, then B; the handler
		/// becomes B. Disposing B leaves B in place, and disposing A sets it to null.
		/// </summary>
		sealed class UnhandledExceptionOverrider : IDisposable
		{
			static MainController MainController => (MainController)MainControllerInstance.Instance;

			readonly bool isSecondary;

			public UnhandledExceptionOverrider(Action<string> handler)
			{
				if (MainController.CustomUnhandledExceptionHandler != null) isSecondary = true;
				MainController.CustomUnhandledExceptionHandler = handler;
			}

			public void Dispose()
			{
				if (!isSecondary)
					MainController.CustomUnhandledExceptionHandler = null;
			}
		}

		#endregion

		#region [ Interaction ]

		public IMainWindow MainWindow { get { return mainWindow; } }

		public void GoToStart()
		{
			startupStopwatch.Start();
			// The logout timer stays stopped during loading; it is restarted through
			// StartLogoutTimer.
			logoutTimer.Stop();
			Events.CashServerStarted += (sender, e) => OnCashServerStarted();
			Events.ShowFrontStatus += Events_ShowFrontStatus;
			ViewManager.NavigateToLoadingState();
		}

		void OnCashServerStarted()
		{
			UiDispatcher.VerifyAccess();

			// No expiry date for the Front module counts as unlicensed, as does a demo-restricted
			// server; either one stops the server and shuts the application down.
			if (!Services.License.GetModuleExpireDate(LicensingModule.Front).HasValue || Services.License.IsServerLockedByDemoRestrictions())
			{
				ViewManager.MessageBox.ShowError(CommonLocalResources.LicenseNotVaid);

				TryStopServer(Shutdown);
				return;
			}

			// Among non-deleted points of sale that have both a cash register and a receipt
			// printer, two that share one cash register abort startup.
			if (ServiceFactory.Instance.ServerEntities.GetAllNotDeleted<IPointOfSale>().Where(pos => pos.CashRegister != null && pos.ReceiptPrinter != null).Select(p => p.CashRegister).HasDuplicates())
			{
				ViewManager.MessageBox.ShowError(CommonLocalResources.CashServerStartup_PosError);
				TryStopServer(Shutdown);
				return;
			}

			var sb = new StringBuilder();
			// Open delivery orders with an item whose cooking place, or that place's group, is
			// deleted are only logged; startup continues.
			Services.FrontEntities.GetAll<IDeliveryOrderEntity>().Where(o => o.Status != OrderStatus.Closed && o.Status != OrderStatus.Deleted && (o.Items.Any(i => i.CookingPlace.Deleted) || o.Items.Select(i => i.CookingPlace).Any(s => s.Group != null && s.Group.Deleted))).ForEach(o => sb.AppendLine($"Number: {o.Number}. Id: {o.Id}"));
			if(sb.Length > 0)
				Log.Warn($"Delivery orders related to removed sections are detected:{Environment.NewLine}{sb}");

			PrintManager.ReparsePrinterSettings();

			// The key processor is created from the front processors and reader configs before the
			// card processor is attached.
			Controllers.CardProcessor.Instance.CreateKeyProcessor(Loader.GetFrontProcessors(), ServiceFactory.Instance.Config.CardReaderConfig, ServiceFactory.Instance.Config.ReaderDevicesConfig);
			Controllers.Core.Controller.PrintManager.InitStimulsoftReports();
			Controllers.CardProcessor.Instance.Attach();
			var mainCash = Services.MainCash;
			// Only non-main terminals follow the main cash connection; the matching unsubscription
			// goes into subscriptions so that stopping undoes it.
			if (!mainCash.IsMainCash)
			{
				mainCash.OnMainCashConnectionStatusChanged += OnMainCashConnectionStatusChanged;
				subscriptions.Add(Disposable.Create(() => Services.MainCash.OnMainCashConnectionStatusChanged -= OnMainCashConnectionStatusChanged));
			}

			// Changes from other terminals are handled on the UI scheduler. The UI locks when the
			// current user's personal session was closed or its role changed, and closing is
			// checked first.
			subscriptions.Add(Services.Users.PersonalSessionsChanged.ObserveOn(UiDispatcher.DispatcherScheduler)
				.Where(x => x.ChangedByOtherTerminal && ModelFactory.ActiveSession.IsPersonalSessionOpened && ModelFactory.ActiveSession.CurrentUser != null)
				.Subscribe(x =>
				{
					var session = ModelFactory.ActiveSession.CurrentUser;

					string message = null;

					if (x.ContainsSessionCloseFor(session)) message = "UI lock. Reason: personal session closed on other terminal.";
					else
					{
						if (x.ContainsSessionChangeRoleFor(session)) message = "UI lock. Reason: personal session role changed on other terminal.";
					}
					if (message == null) return;

					Log.Info(message);
					ViewManager.LockUI();
				}));

			// If a stop began during startup, navigation and the remaining subscriptions are
			// skipped.
			if (Stopping)
			{
				Log.Info("MainController is stopping");
				return;
			}

			//если сервер в режиме KDS (новая настройка), либо это LocalSettings-терминал для KDS - переходим в KDS
			if (Services.Config.CashServerConfig.IsKDSTerminal || (Services.LocalDevices.LocalTerminal.IsKdsTerminal && ! Services.Config.CashServerConfig.IsKDSTerminal))
			{
				ProcessKDSScreen();
			}
			else
			{
				Controllers.Core.Controller.ViewManager.LockUI();
			}
			// Queued so the cooked products popup appears after the initial screen has been set.
			if (ModelFactory.CookedProducts.VisibleCookedProducts.Count > 0)
				UiDispatcher.ExecuteAsync(ViewManager.ShowCookedProductsPopup);
			if (!mainCash.IsMainCash)
			{
				ProcessConnectionStatus(mainCash.IsConnected);

				// An incompatible plugin set or routine on this terminal shuts the application
				// down through OnIncompatibleWithMainCash.
				var checkMainCash = Services.CheckMainCash;
				checkMainCash.OnIncompatibleWithMainCashPlugins += OnIncompatibleWithMainCashPlugins;
				checkMainCash.OnIncompatibleWithMainCashRoutine += OnIncompatibleWithMainCashRoutine;
				subscriptions.Add(Disposable.Create(() => checkMainCash.OnIncompatibleWithMainCashRoutine -= OnIncompatibleWithMainCashRoutine));
				subscriptions.Add(Disposable.Create(() => checkMainCash.OnIncompatibleWithMainCashPlugins -= OnIncompatibleWithMainCashPlugins));
			}
			// Each update result is pushed to OnCashServerUpdateError on the UI thread.
			subscriptions.Add(Services.CashServer.UpdateTasksQueueManager.SendToBrarovoServerObserver.ObserveOn(UiDispatcher.DispatcherScheduler).Subscribe(OnCashServerUpdateError));
			Events.ShowMessages += Events_ShowMessages;

			Services.KeyLockProcessor.TrySubscribeToWaiterLockProcessorEvents();
			// Polling started here is stopped again in TryStopServer.
			Services.CashRegister.StartPoll();
			Log.InfoFormat("Front.Net started at {0} ms",
				startupStopwatch.ElapsedMilliseconds);
		}

		/// <summary>
		/// The user comes from the server config code on KDS servers, otherwise from the local
		/// terminal. Every failed check logs, posts a warning and locks the UI instead of opening
		/// the kitchen screen.
		/// </summary>
		static void ProcessKDSScreen()
		{
			Log.Info("Logging in to KDS terminal.");

			IUser kdsUser = null;
			if (Services.Config.CashServerConfig.IsKDSTerminal)
			{
				// Если пользователь не указан, то выходим.
				if (string.IsNullOrEmpty(ServiceFactory.Instance.Config.CashServerConfig.KDSTerminalUserCode))
				{
					ShowWarningAndLockUI(CommonLocalResources.KDSUserNotAssigned);
					return;
				}
				// Takes the first non-deleted employee whose code matches exactly.
				kdsUser = ServiceFactory.Instance.ServerEntities.GetAllNotDeleted<IUser>(u => u.IsEmployee && u.Code != null && u.Code == Services.Config.CashServerConfig.KDSTerminalUserCode).FirstOrDefault();
				//если пользователь не найден, то лочимся
				if (kdsUser == null)
				{
					ShowWarningAndLockUI(string.Format(CommonLocalResources.KDSUserNotFound, Services.Config.CashServerConfig.KDSTerminalUserCode));
					return;
				}
			}
			//если в локальных настройках указано, что это терминал KDS - получаем пользователя из них
			else if (Services.LocalDevices.LocalTerminal.IsKdsTerminal)
			{
				kdsUser = Services.LocalDevices.LocalTerminal.KdsUser;
			}

			//если пользователь не задан - лочимся
			if (kdsUser == null)
			{
				ShowWarningAndLockUI(CommonLocalResources.KDSUserNotAssigned);
				return;
			}

			// Covers a local-terminal user, which does not pass through the not-deleted lookup
			// above.
			if (kdsUser.Deleted)
			{
				ShowWarningAndLockUI(string.Format(CommonLocalResources.KDSUserWasDeleted, kdsUser.Name));
				return;
			}

			// Если у пользователя нет привилегии CAN_EDIT_KITCHEN_SETTINGS, то выходим.
			if (!kdsUser.Allowed(Permission.CAN_EDIT_KITCHEN_SETTINGS))
			{
				ShowWarningAndLockUI(string.Format(CommonLocalResources.KDSUserNotAllowed, kdsUser.Name, kdsUser.Code, Permission.CAN_EDIT_KITCHEN_SETTINGS.Code));
				return;
			}
			// Если у пользователя нет привилегии CAN_VIEW_KITCHEN_DISPLAY, то выходим.
			if (!kdsUser.Allowed(Permission.CAN_VIEW_KITCHEN_DISPLAY))
			{
				ShowWarningAndLockUI(string.Format(CommonLocalResources.KDSUserNotAllowed, kdsUser.Name, kdsUser.Code, Permission.CAN_VIEW_KITCHEN_DISPLAY.Code));
				return;
			}
			// A non-null result is the failure text to show; null means authorization succeeded.
			string message = Services.Users.AuthForKDSScreen(kdsUser);

			if (message != null)
			{
				ShowWarningAndLockUI(message);
				return;
			}
			// A personal session is opened only if authorization made this user current and no
			// personal session is open yet; the role is the first active one, or null if there are
			// none.
			if (ModelFactory.ActiveSession.CurrentUser == kdsUser && !Services.Users.HasPersonalSession(ModelFactory.ActiveSession.CurrentUser))
			{
				DateTime dateTime = DateTime.Now;
				List<IRole> activeRoles = kdsUser.GetActiveRoles().ToList();
				Services.Users.OpenPersonalSession(kdsUser, dateTime, activeRoles.FirstOrDefault());
			}
			ViewManager.ShowKitchenProductsScreen(false);
		}

		static void ShowWarningAndLockUI(string warningMessage)
		{
			Log.Warn(warningMessage);
			// The warning stays in the messages list for ten minutes.
			Services.Messages.AddWarningMessage(warningMessage, "braratroFront", TimeSpan.FromMinutes(10), false);
			ViewManager.LockUI();
		}

		void Events_ShowMessages(object sender, RoutedEventArgs e)
		{
			ViewManager.ShowMessagesPopup();
		}

		void Events_ShowFrontStatus(object sender, RoutedEventArgs e)
		{
			if (Services.Config.CashServerConfig.EnableFrontStatus)
				ViewManager.ShowFrontStatusPopup();
		}

		void OnIncompatibleWithMainCashPlugins(object sender, EventArgs<string> e)
		{
			OnIncompatibleWithMainCash(e.Value);
		}

		void OnIncompatibleWithMainCashRoutine(object sender, EventArgs e)
		{
			OnIncompatibleWithMainCash(CommonLocalResources.IncompatibleWithMainCashRoutine);
		}

		void OnIncompatibleWithMainCash(string message)
		{
			// Runs synchronously on the UI thread. It raises the main-cash-available event, waits
			// for the user to dismiss the message, and then stops the server and shuts down.
			UiDispatcher.Execute(() =>
			{
				Events.OnMainCashAvailable(this);
				ViewManager.MessageBox.ShowOk(message, CommonLocalResources.Error);
				TryStopServer(Shutdown);
			});
		}

		void OnMainCashConnectionStatusChanged(object sender, MainCashConnectionStatusChangedEventArgs e)
		{
			ProcessConnectionStatus(e.IsConnected);
		}

		void OnCashServerUpdateError(bool successful)
		{
			// Example: the first failure shows the error and starts the 4-hour repeat; more
			// failures while the timer runs add nothing; a success stops it.
			if (!successful)
			{
				if (!cashServerUpdateErrorCheckTimer.IsEnabled)
				{
					ShowCashServerUpdateError();
					cashServerUpdateErrorCheckTimer.Start();
				}
			}
			else
			{
				if (cashServerUpdateErrorCheckTimer.IsEnabled)
					cashServerUpdateErrorCheckTimer.Stop();
			}
		}

		void ProcessConnectionStatus(bool isConnected)
		{
			// API extensions are notified of every status change before the UI reacts to it.
			Services.ApiExtensions.Notifications.NotifyConnectionToMainTerminalChanged(isConnected);

			if (isConnected)
			{
				UiDispatcher.ExecuteAsync(() => Events.OnMainCashAvailable(this));
			}
			else
			{
				ShowMainCashErrorPopupAsync();
			}
		}

		void ShowMainCashErrorPopupAsync()
		{
			// Queued. If the connection is still down, the window is shown, and when it returns
			// true the method queues itself again; it repeats until the connection returns or the
			// window returns false.
			UiDispatcher.ExecuteAsync(() =>
			{
				if (Services.MainCash.IsConnected) return;
				if (ViewManager.ShowMainCashUnavialiableWindow()) ShowMainCashErrorPopupAsync();
			});
		}

		void ShowCashServerUpdateError()
		{
			UiDispatcher.Execute(() => ViewManager.MessageBox.ShowOk(CommonUILocalResources.CashServerUpdateErrorMessage, CommonUILocalResources.Attention));
		}

		/// <summary>
		/// Спрашивает у пользователя, как поступить, если инициирована остановка приложения для обновления или терминал выключается
		/// во время подготовки к обновлению. Возвращает <code>true</code>, если пользователь разрешил закрыть приложение или уже произошло полное согласие.
		/// </summary>
		public bool CheckAppClosingWhilePreparingToUpgrade()
		{
			return CheckStoppingWhilePreparingToUpgrade(
				UpdateProgressLocalResources.AppClosingWhilePreparingToUpgradeConfirmationMessage,
				UpdateProgressLocalResources.ExitToWindowsWhilePreparingToUpgradeButtonText);
		}

		/// <summary>
		/// Спрашивает у пользователя, как поступить, если инициирована остановка приложения для обновления или терминал выключается
		/// во время подготовки к обновлению. Возвращает <code>true</code>, если пользователь разрешил закрыть приложение или уже произошло полное согласие.
		/// </summary>
		public bool CheckSystemShutdownWhilePreparingToUpgrade()
		{
			return CheckStoppingWhilePreparingToUpgrade(
				UpdateProgressLocalResources.SystemShutdownWhilePreparingToUpgradeConfirmationMessage,
				UpdateProgressLocalResources.ShutdownWhilePreparingToUpgradeButtonText);
		}

		static bool CheckStoppingWhilePreparingToUpgrade(string msg, string continueButtonText)
		{
			// Returns true without asking when the upgrade is ready or allowed; otherwise it
			// returns the user's choice, where the continue button means yes.
			return Services.Upgrade.ServerStatus.In(ServerUpgradeStatus.ReadyToUpgrade, ServerUpgradeStatus.UpgradeAllowed) ||
				   ViewManager.MessageBox.ShowVariant1Variant2(
					   msg,
					   UpdateProgressLocalResources.PreparingToUpgradeMessageTitle,
					   continueButtonText, CommonUILocalResources.CANCEL);
		}

		/// <exception cref="InvalidOperationException">Cannot stop server while there are unclosable popups on current screen.</exception>
		public void TryStopServer(Action afterStop)
		{
			// Must run on the UI thread. Only the first action is kept; later calls just retry the
			// stop. It throws if open popups cannot be closed.
			if (afterStop == null)
				throw new ArgumentNullException("afterStop");
			UiDispatcher.VerifyAccess();
			if (afterStopAction == null)
				afterStopAction = afterStop;
			TryStopServer();
		}

		void TryStopServer()
		{
			// Deferred stops are resumed once the last DisableServerStopping token is released.
			if (preventStopDisposable != null) //если включен запрет остановки, отложить остановку
				return;
			if (Stopping)
				return;
			if (!Controllers.Core.Controller.ViewManager.TryClosePopups())
				throw new InvalidOperationException("Cannot stop server while there are unclosable popups on current screen.");
			// Timers and cash register polling stop at once; the rest is queued.
			logoutTimer.Stop();
			Ticker.Instance.Stop();
			Services.CashRegister.StopPoll();
			UiDispatcher.ExecuteAsync(() =>
			{
				if (Stopping)
					return;
				// If navigating to the shutdown state is refused, Stopping stays false so that a
				// later call can try again.
				if (!Controllers.Core.Controller.ViewManager.TryNavigateToShutdownState())
					return;
				Stopping = true;
				// Plugins are disposed while messages keep pumping, and controllers and model are
				// disposed on the UI thread; subscriptions come last, then the stored action runs.
				UiDispatcher.ExecuteWithMessagePumping(() =>
				{
					Services.Plugins.Dispose();
					UiDispatcher.Execute(() =>
					{
						Controllers.Core.Controller.Controllers.Dispose();
						ModelFactory.Dispose();
					});
					subscriptions.Dispose();
				});
				afterStopAction();
			});
		}

		/// <summary>
		/// Used as the after-stop action when startup checks or main cash compatibility fail.
		/// </summary>
		static void Shutdown()
		{
			Log.Info("Terminal shutdown.");
			Application.Current.Shutdown();
		}

		static IModelFactory ModelFactory => Model.ModelFactoryBase.Instance;

		static IServiceFactory Services => ServiceFactory.Instance;

		/// <summary>
		/// The view manager is resolved from the container on every access rather than cached.
		/// </summary>
		static IViewManager ViewManager => DiHelper.Container.Resolve<IViewManager>();

		#endregion
	}
}
