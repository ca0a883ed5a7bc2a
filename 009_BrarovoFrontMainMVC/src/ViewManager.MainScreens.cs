/*
 * Drives the main-screen navigation of the cash front end and a few chooser popups, and handles
 * locking the UI. The constructor takes the glass panes from the main window, starts a progress
 * bar timer, creates the message box, permission and background helpers, and connects the global
 * UI events to the navigation methods. Each navigation method builds a ScreenState and passes it
 * to Navigate. The cash server routine, the user's start page and the user's orders view mode
 * decide which state is built. LeaveOrderEditScreen, LockUiByTimer, TryLockUI and
 * TryCompleteLockUI share the waitForLockUi flag and popupsStack: open popups must be closed
 * before the screen is left, and a lock that cannot run now is finished later by
 * TryCompleteLockUI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Linq;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Api;
using Brarovo.CashServer.Services.Config;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.CashServer.Services.Helpers;
using Brarovo.CashServer.Services.Upgrade;
using Brarovo.Common;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.DependencyInjection;
using Brarovo.Framework.Data;
using Brarovo.Front.Common;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Controllers;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Main.MVC.States;
using Brarovo.Front.Main.MVC.States.Upgrade;
using Brarovo.Front.Model;
using Brarovo.Telemetry;

namespace Brarovo.Front.Main.MVC {
	public sealed partial class ViewManager : DependencyObject, IViewManager, IViewManagerForApi {
		/// <summary>
		/// Builds one button model per available size and shows them in a chooser titled with the
		/// size chooser text; the result is the size picked in the SelectSizeWithStopListState
		/// popup. Each button is labelled with its base size name.
		/// </summary>
		public IProductSize ShowProductSizeWithStopListChooser(IProduct product, IEnumerable<IProductSize> availableSizes, IProductScale productScale)
		{
			if (availableSizes == null) throw new ArgumentNullException("availableSizes");
			if (productScale == null) throw new ArgumentNullException("productScale");

			// The order is Index, then Name, then Id, so sizes with the same Index and Name (for
			// example two sizes with Index 1 named "L") still appear in a fixed order. The cast
			// means every size must implement IWithId<Guid>, or the sort throws
			// InvalidCastException.
			var aaProductSizeButtonModels = availableSizes
				.OrderBy(size => size.Index)
				.ThenBy(size => size.Name)
				.ThenBy(size => ((IWithId<Guid>)size).Id)
				.Select(size => ModelFactory.GetProductSizeModel(product, size));
			// The chooser model is disposed when the popup has returned, because the return inside
			// a using block still runs Dispose.
			using (var productSizesChooserModel = ModelFactory.GetChooser(aaProductSizeButtonModels, size => size.BaseSize.Name))
			{
				productSizesChooserModel.Title = OrderScreenLocalResources.ProductSizeChooserTitle;
				return ShowPopupWithResult(new SelectSizeWithStopListState(productSizesChooserModel));
			}
		}

		/// <summary>
		/// Returns the current type unchanged without showing anything when there are no
		/// alternatives. Otherwise it shows every available type as an enabled item labelled by its
		/// ToString text, preselects the current type and returns whatever the chooser popup gives
		/// back.
		/// </summary>
		public Maybe<PaCompanyDocumentType> ShowPublicAdministrationDocumentTypeSelectPopup(IReadOnlyCollection<PaCompanyDocumentType> avaliablePaCompanyDocumentTypes, PaCompanyDocumentType currentPaCompanyDocumentType)
		{
			if(avaliablePaCompanyDocumentTypes == null) throw new ArgumentNullException("avaliablePaCompanyDocumentTypes");
			if(avaliablePaCompanyDocumentTypes.IsEmpty())
			{
				return new Maybe<PaCompanyDocumentType>(currentPaCompanyDocumentType);
			}
			using(var paCompanyDocumentTypeChooser = ModelFactory.GetChooser<PaCompanyDocumentType>())
			{
				foreach(var paCompanyDocumentType in avaliablePaCompanyDocumentTypes)
				{
					paCompanyDocumentTypeChooser.AddItem(paCompanyDocumentType, null, true, paCompanyDocumentType.ToString());
				}
				// SingleOrDefault leaves nothing selected when the current type is not in the
				// list. It throws InvalidOperationException if two items match the current type.
				paCompanyDocumentTypeChooser.SelectedItem =
					paCompanyDocumentTypeChooser.Items.SingleOrDefault(item => item.Object == currentPaCompanyDocumentType);
				return ShowChooserPopup(paCompanyDocumentTypeChooser, EInvoiceLocalResources.SelectPublicAdministrationDocumentType);
			}
		}
		/// <summary>
		/// These properties look up their singletons on every access instead of caching them, so
		/// they always reflect the current instances.
		/// </summary>
		private IModelFactory ModelFactory { get { return Brarovo.Front.Model.ModelFactoryBase.Instance; } }

		public IControllerFactory Controllers { get { return Brarovo.Front.Controllers.Core.Controller.Controllers; } }

		private static IServiceFactory Services { get { return Brarovo.CashServer.Services.ServiceFactory.Instance; } }
		/// <summary>
		/// The view factory is resolved from the DI container each time it is read.
		/// </summary>
		private static IViewFactory ViewFactory { get { return DiHelper.Container.Resolve<IViewFactory>(); } }

		/// <summary>
		/// Goes through the active session of the model factory, so it needs a session to be
		/// present.
		/// </summary>
		private static IUser CurrentUser { get { return Brarovo.Front.Model.ModelFactoryBase.Instance.ActiveSession.CurrentUser; } }
		private readonly Dictionary<string, OldPluginConfigPageInfo> oldPluginsConfigPages = new Dictionary<string, OldPluginConfigPageInfo>();
		private readonly List<OldPluginConfigButtonInfo> oldPluginsConfigButtons = new List<OldPluginConfigButtonInfo>();
		/// <summary>
		/// Holds the popups that are open now; the timer-driven exits check its count to find
		/// popups opened after the close attempt.
		/// </summary>
		private readonly Stack<Popup> popupsStack = new Stack<Popup>();

		/// <summary>
		/// Must be created after Application.Current.MainWindow is set to an IMainWindow, or the
		/// cast fails. The subscriptions are made on static events, so these handlers stay attached
		/// to this instance.
		/// </summary>
		public ViewManager()
		{
			var mainWindow = (IMainWindow)System.Windows.Application.Current.MainWindow;

			glassPane = mainWindow.GlassPane;
			transparentGlassPane = mainWindow.TransparentGlassPane;

			// While the timer is running, the progress bar is updated every 300 ms.
			progressBarTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(300) };
			progressBarTimer.Tick += ProgressBarTimerOnTick;

			MessageBox = new Brarovo.Front.Main.MVC.MessageBox(this);
			PermissionChecker = new DefaultPermissionChecker(this);
			BackgroundRunner = new DefaultBackgroundRunner(this);
			CallerDeterminator = new CallerDeterminator(true);

			// The history stack is created before UpdateCanNavigateBack so that the back state is
			// computed from an empty history.
			stateStack = new Stack<ScreenState>();
			UpdateCanNavigateBack();
			Brarovo.Front.Common.Ui.MvcFramework.Events.GoBack += GoBack;
			Brarovo.Front.Common.Ui.MvcFramework.Events.SwitchToAdditionalOperations += (s, e) => NavigateToAdditionalOperations();
			Brarovo.Front.Common.Ui.MvcFramework.Events.LockUI += (s, e) => LockUI();
			Brarovo.Front.Common.Ui.MvcFramework.Events.LockUIWithCheckAuthType += (s, e) => LockUIWithCheckAuthType();
			Brarovo.Front.Common.Ui.MvcFramework.Events.OpenDelivery += (s, e) => NavigateToDeliveriesScreenView();
			Brarovo.Front.Common.Ui.MvcFramework.Events.NavigateToOrdersView += (s, e) => NavigateToOrdersView();
			Brarovo.Front.Common.Ui.MvcFramework.Events.ShowTabsByWaiter += (s, e) => NavigateToTabsByWaiter();

			mainWindow.KeyDown += HandleKeyPress;
			// Card processing runs its long operations through ExecuteWithProgressBar, so they
			// show the same progress UI as other background work.
			CardProcessor.Instance.SetExecuteInBackgroundDelegate((action, message, messages) => ExecuteWithProgressBar(action, message, messages));
		}
		/// <summary>
		/// Has to be called on the UI thread and does something only on an order edit screen. The
		/// popups are closed first. Leaving the screen is queued for later, and at that point both
		/// conditions are checked again, because the state may have changed or a new popup may have
		/// opened in between.
		/// </summary>
		public void LeaveOrderEditScreen()
		{
			UiDispatcher.VerifyAccess();

			if (!(currentState is OrderEditState)) return;

			if (!TryClosePopups())
			{
				Log.Info("Couldn't close popups to leave order edit screen by timer");
				return;
			}

			// When the queued action runs, the user may already have left the screen or opened
			// another popup, so both are checked before navigating.
			UiDispatcher.ExecuteAsync(() =>
			{
				if (!(currentState is OrderEditState)) return;

				if (popupsStack.Count > 0)
				{
					Log.Info("Couldn't leave order edit screen by timer due to the new popups");
					return;
				}

				Log.Info("Leave order edit screen by timer");

				NavigateToOrdersLastView();
			});
		}

		/// <summary>
		/// The FastFood routine opens fast food order editing, and Restaurant returns to the user's
		/// last orders view. Any other routine value throws.
		/// </summary>
		private void NavigateToOrdersView()
		{
			switch (Services.Config.Routine)
			{
				case CashServerRoutine.FastFood:
					NavigateToOrderEditFastFood(true);
					break;
				case CashServerRoutine.Restaurant:
					NavigateToOrdersLastView();
					break;
				default:
					throw new UnsupportedEnumValueException<CashServerRoutine>("Routine", Services.Config.Routine);
			}
		}
		
		public bool NavigateToRestaurantSectionSchema(bool keepCurrentStateInHistory = true)
		{
			return Navigate(new SectionSchemaState(), keepCurrentStateInHistory);
		}

		public bool NavigateToOrdersByAllTables(bool keepCurrentStateInHistory = true)
		{
			return Navigate(new OrdersByAllTablesState(), keepCurrentStateInHistory);
		}

		public bool NavigateToOrdersByWaiter(bool keepCurrentStateInHistory = true)
		{
			return Navigate(new OrdersByWaiterState(), keepCurrentStateInHistory);
		}

		public bool NavigateToTabsByWaiter(bool keepCurrentStateInHistory = true)
		{
			BrarovoMetrics.Record("NavigateToTabs");

			return Navigate(new TabsByWaiterState(), keepCurrentStateInHistory);
		}
		/// <summary>
		/// A FastFood start page takes priority over the orders view mode. For TabsByWaiter, the
		/// tabs screen is shown only when the current screen category is Tabs; otherwise fast food
		/// order editing opens.
		/// </summary>
		public bool NavigateToOrdersLastView()
		{
			if (Services.Users.StartPage == UserStartPage.FastFood)
			{
				return NavigateToOrderEditFastFood(true);
			}
			switch (Services.Users.OrdersView)
			{
				case OrdersViewMode.Sections:
					return NavigateToRestaurantSectionSchema();
				case OrdersViewMode.OperatedByWaiter:
					return NavigateToOrdersByWaiter();
				case OrdersViewMode.AllTables:
					return NavigateToOrdersByAllTables();
				case OrdersViewMode.TabsByWaiter:
					if (CurrentScreenCategory == ScreenCategory.Tabs)
					{
						return NavigateToTabsByWaiter();
					}
					return NavigateToOrderEditFastFood(true);
				default:
					throw new UnsupportedEnumValueException<OrdersViewMode>("OrdersView", Services.Users.OrdersView);
			}
		}

		public void NavigateToReservesScreenView()
		{
			Navigate(new ReservesScreenState(), true);
		}

		public void NavigateToInfoColorTableView()
		{
			ShowPopup(new InfoColorTablePopupState());
		}
		
		/// <summary>
		/// A null token is replaced by the empty token, so the reserve edit state always receives a
		/// non-null token.
		/// </summary>
		public void NavigateToReserveEdit(IReserveEntity reserve, ICustomerEntity customer, ILockedObjectsToken token)
		{
			Navigate(new ReserveEditState(reserve, customer, token ?? LockedObjectsTokenExtensions.Empty), true);
		}

		/// <summary>
		/// Returns false without navigating when no user session is active, because &amp;&amp;
		/// skips Navigate.
		/// </summary>
		public bool NavigateToDeliveriesScreenView(bool resetSearchStringAndDataPeriod = true, bool disableGoBack = false)
		{
			return Services.CurrentUser.ActiveSession != null && Navigate(DeliveriesScreenState.Create(resetSearchStringAndDataPeriod, disableGoBack), true);
		}

		public void NavigateToDeliveriesScreenView(ProblemDeliveriesFilterInfo problemDeliveriesFilterInfo)
		{
			if (problemDeliveriesFilterInfo == null) throw new ArgumentNullException("problemDeliveriesFilterInfo");

			Navigate(DeliveriesScreenState.CreateForProblemDeliveries(problemDeliveriesFilterInfo), true);
		}
		
		/// <summary>
		/// A delivery whose status is New or InProcess opens the editor for an opened order, which
		/// also receives fastCancel and orderCancelInfo. Every other status opens the closed-order
		/// editor, and those two arguments are not used.
		/// </summary>
		public bool NavigateToDeliveryEdit(
			IDeliveryOrderEntity order,
			ICustomerEntity customer,
			bool fastClose = false,
			ILockedObjectsToken token = null,
			bool fastCancel = false,
			OrderCancelInfo orderCancelInfo = null,
			DeliveryEditMode? forceEditMode = null)
		{
			if (order.Delivery.Status.In(DeliveryStatus.New, DeliveryStatus.InProcess))
			{
				return Navigate(new DeliveryWithOpenedOrderEditState(order, customer, fastClose, token ?? LockedObjectsTokenExtensions.Empty, fastCancel, orderCancelInfo, forceEditMode), true);
			}
			return Navigate(new DeliveryWithClosedOrderEditState(order, customer, fastClose, token ?? LockedObjectsTokenExtensions.Empty, forceEditMode), true);
		}

		/// <summary>
		/// The checks run in order. Orders still in processing block the close with a warning, and
		/// so does a non-null list of orders in closing status. Orders with a wrong payment status
		/// need the user to confirm with OK and then pass the DANGEROUS_OPS_BY_PIN permission
		/// check. A cancel, or a null result from the permission check, stops the method without
		/// navigating.
		/// </summary>
		public void TryToNavigateToCafeSessionClose(ICashRegister cashRegister)
		{
			// The closing-status check only tests the list for null, so an empty list also
			// produces the warning.
			var message = Services.CafeSessions.HasAnyOrderOnProcessing() ? CashPageLocalResources.CloseCafeSessionOrdersInProcessing
			                                                               : Services.CafeSessions.ListOfOrdersInProcessingStatusBeforeSessionClose() != null ? CashServerLocalResources.OrdersInClosingStatus : null;
			if (!message.IsNullOrEmpty())
			{
				Controller.ViewManager.MessageBox.ShowWarning(message);
				return;
			}
			var paymentsWarningMessage = Services.CafeSessions.ListOfOrdersWithWrongPaymentStatusBeforeSessionClose(null);
			if (!paymentsWarningMessage.IsNullOrEmpty())
			{
				if(!Controller.ViewManager.MessageBox.ShowOkCancel(string.Format(CashServerLocalResources.ClosedOrdersWithReturnedPaymentsWarning, paymentsWarningMessage), CommonUILocalResources.Attention))
				{
					return;
				}
				if(Controller.ViewManager.PermissionChecker.CheckPermission(Permission.DANGEROUS_OPS_BY_PIN) == null)
				{
					return;
				}
			}
			NavigateToCafeSessionClose(cashRegister, ForceCloseCafeSessionMode.None);
		}

		public void NavigateToCafeSessionCloseZReport(ICashRegister cashRegister)
		{
			NavigateToCafeSessionClose(cashRegister, ForceCloseCafeSessionMode.CloseSession);
		}

		public void NavigateToCafeSessionStepReports(ICashRegister cashRegister)
		{
			NavigateToCafeSessionClose(cashRegister, ForceCloseCafeSessionMode.CloseStepReports);
		}

		public void NavigateToCafeSessionStepCloseEmployeeAttendances(ICashRegister cashRegister)
		{
			NavigateToCafeSessionClose(cashRegister, ForceCloseCafeSessionMode.CloseEmployeeAttendances);
		}

		/// <summary>
		/// Looks up the cafe session by cash register. A null session shows the "session not open"
		/// error and no navigation happens.
		/// </summary>
		private void NavigateToCafeSessionClose(ICashRegister cashRegister, ForceCloseCafeSessionMode forceCloseCafeSessionMode)
		{
			var cafeSession = Services.CafeSessions[cashRegister];
			if (cafeSession == null)
			{
				Controller.ViewManager.MessageBox.ShowError(string.Format(CommonLocalResources.CashSessionNotOpenErrorTemplate, cashRegister));
				return;
			}
			Navigate(new CloseCafeSessionState(cafeSession, forceCloseCafeSessionMode), true);
		}

		/// <summary>
		/// Refuses to open a session on a register that already has one open, and shows an error
		/// naming the register.
		/// </summary>
		public void TryToNavigateToCafeSessionOpen(ICashRegister cashRegister, bool goBackOnFinish)
		{
			if (Services.CafeSessions.IsCafeSessionOpen(cashRegister))
			{
				Controller.ViewManager.MessageBox.ShowError(string.Format(CommonLocalResources.CashSessionAlreadyOpenErrorTemplate, cashRegister));
				return;
			}
			Navigate(new OpenCafeSessionState(cashRegister, goBackOnFinish), true);
		}
		
		public bool NavigateToAdditionalOperations()
		{
			// HasOldPluginsConfigPages is passed as a lambda, so it is evaluated whenever the
			// state asks for it and not once at navigation time.
			return Services.CurrentUser.ActiveSession != null && Navigate(new AdditionalOperationsState(() => HasOldPluginsConfigPages()), true);
		}

		public bool NavigateToWaitersDebts()
		{
			return Navigate(new WaiterDebtState(), true);
		}

		/// <summary>
		/// The selected order info is cleared before navigating and then set to this order's opened
		/// info, which is null if TryGetOpenedOrderInfoById finds nothing. The method always
		/// returns true.
		/// </summary>
		public bool NavigateToOrderEditIfPossible(IBaseOrder order, bool keepCurrentStateInHistory, bool interactWithCustomerDisplay, ILockedObjectsToken token, bool fastCancel = false, OrderCancelInfo orderCancelInfo = null)
		{
			ModelFactory.AllOrders.SelectedOrderInfo = null;

			// A fast food order uses the fast food editor even when the configured routine is
			// Restaurant.
			switch (order.IsFastFoodOrder() ? CashServerRoutine.FastFood : Services.Config.Routine)
			{
			case CashServerRoutine.FastFood:
				NavigateToOrderEditFastFood(order.Id, interactWithCustomerDisplay, token, keepCurrentStateInHistory, fastCancel, orderCancelInfo);
				break;

			case CashServerRoutine.Restaurant:
				NavigateToOrderEdit(order.Id, false, keepCurrentStateInHistory, token, fastCancel, orderCancelInfo);
				break;
			default:
				throw new UnsupportedEnumValueException<CashServerRoutine>("Routine", Services.Config.Routine);
			}

			ModelFactory.AllOrders.SelectedOrderInfo = ModelFactory.AllOrders.TryGetOpenedOrderInfoById(order.Id);

			return true;
		}

		/// <summary>
		/// Returns silently when no entity has this id. Fast food orders open with the empty token,
		/// and restaurant orders open without keeping the current screen in history.
		/// </summary>
		public void NavigateToOrderEditIfPossible(Guid orderId)
		{
			var order = Services.FrontEntities.TryGet<IBaseOrderEntity>(orderId);
			if(order == null) 
			{
				return;
			}
			ModelFactory.AllOrders.SelectedOrderInfo = null;
			switch (order.IsFastFoodOrder() ? CashServerRoutine.FastFood : Services.Config.Routine)
			{
				case CashServerRoutine.FastFood:
					NavigateToOrderEditFastFood(orderId, LockedObjectsTokenExtensions.Empty, true);
					break;
				case CashServerRoutine.Restaurant:
					NavigateToOrderEdit(orderId, false, false);
					break;
				default:
					throw new UnsupportedEnumValueException<CashServerRoutine>("Routine", Services.Config.Routine);
			}
			ModelFactory.AllOrders.SelectedOrderInfo = Brarovo.Front.Model.ModelFactoryBase.Instance.AllOrders.TryGetOpenedOrderInfoById(orderId);
		}

		/// <summary>
		/// Handles only screens that carry an order. It returns false when the target order is the
		/// same as the order of the screen being left, true after starting navigation to a
		/// different order, and false for any other screen type.
		/// </summary>
		public bool TryNavigateTo(IScreenToNavigate screenToNavigate, IScreenToNavigate screenFromNavigate = null)
		{
			var screenToNavigateWithOrder = screenToNavigate as ScreenWithOrderToNavigate;
			if(screenToNavigateWithOrder != null)
			{
				var currentScreenWithOrder = screenFromNavigate as ScreenWithOrderToNavigate;
				if(currentScreenWithOrder != null && screenToNavigateWithOrder.Order.Id == currentScreenWithOrder.Order.Id)
				{
					return false;
				}
				NavigateToOrderEditIfPossible(screenToNavigateWithOrder.Order.Id);
				return true;
			}
		return false;
		}

		public void NavigateToReports(ICashRegister cashRegister)
		{
			NavigateToReports(null, null, cashRegister);
		}

		public void NavigateToReports(List<IReport> reports, IReport selectedReport, ICashRegister cashRegister)
		{
			Navigate(new ReportsState(reports, selectedReport, cashRegister), true);
		}

		public void NavigateToXReport(XElement virtualXReportMarkup)
		{
			Navigate(new XReportPageState(virtualXReportMarkup), true);
		}

		public void NavigateToStopList()
		{
			Navigate(new StopListEditState(), true);
		}

		/// <summary>
		/// Sessions that use barcode authentication are not locked; a message is shown instead.
		/// </summary>
		private void LockUIWithCheckAuthType()
		{
			if(Services.CurrentUser.ActiveSession != null && Services.CurrentUser.ActiveSession.AuthType == AuthType.Barcode)
			{
				MessageBox.Show(CommonLocalResources.FailLockUI, TableViewsLocalResources.BlockUI);
				return;
			}
			LockUI();
		}

		public void LockUI()
		{
			// Runs the lock through the UI dispatcher, so it can be requested from any event
			// source.
			UiDispatcher.Execute(TryLockUI);
		}

		/// <summary>
		/// Has to be called on the UI thread. If a lock is already pending, nothing happens. If
		/// popups refuse to close, the lock is marked pending for TryCompleteLockUI. Otherwise the
		/// lock is queued, and when it runs, the pending flag and any new popups are checked again
		/// before OnBeforeLockUIByTimer is raised and the lock is done.
		/// </summary>
		public void LockUiByTimer()
		{
			UiDispatcher.VerifyAccess();

			if (waitForLockUi) return;

			if (!TryClosePopups())
			{
				waitForLockUi = true;
				return;
			}

			UiDispatcher.ExecuteAsync(() =>
			{
				if (waitForLockUi) return;

				if (popupsStack.Count > 0)
				{
					Log.Info("Couldn't logout by timer due to the new popups");
					return;
				}

				Log.Info("Logout By Timer");

				Brarovo.Front.Common.Ui.MvcFramework.Events.OnBeforeLockUIByTimer(this);

				TryLockUI();
			});
		}

		/// <summary>
		/// Defers the lock by setting waitForLockUi while logout is suspended or while popups
		/// cannot be closed. Otherwise it clears the flag, navigates to the lock screen, disables
		/// going back from it and logs the user out.
		/// </summary>
		private void TryLockUI()
		{
			if (Brarovo.Front.Common.Ui.MainControllerInstance.Instance.IsLogoutSuspended)
			{
				waitForLockUi = true;
				return;
			}

			if (!TryClosePopups())
			{
				waitForLockUi = true;
				return;
			}

			waitForLockUi = false;

			using (Profiler.Start("Navigation.LockUI"))
			{
				// When the server upgrade download has finished, the upgrade lock screen is shown
				// instead of the normal login screen.
				var loginState = Services.Upgrade.ServerStatus == ServerUpgradeStatus.DownloadFinished ? (ScreenState)new UpgradeLockScreenState() : new LoginScreenState();

				Navigate(loginState, true);

				DisableGoBack();
				Services.Users.Logout();
			}
		}

		/// <summary>
		/// Finishes a deferred lock. It does nothing unless a lock is pending and the main window
		/// still exists. If the login screen is already showing, it only clears the pending flag.
		/// </summary>
		public void TryCompleteLockUI()
		{
			if(!waitForLockUi)
			{
				return;
			}
			if(!IsMainWindowExist())
			{
				return;
			}
			waitForLockUi = false;
			if(currentState is LoginScreenState)
			{
				return;
			}
			TryLockUI();
		}

		private static bool IsMainWindowExist()
		{
			return System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null;
		}
		/// <summary>
		/// The nullable result comes straight from the popup state.
		/// </summary>
		public bool? ShowMultiCashRegistersPaymentModeSelectionPopup(IMultiCashRegistersPaymentModeSelectionModel model)
		{
			return ShowPopupWithResult(new MultiCashRegistersPaymentModeSelectionPopupState(model));
		}
	}
}
