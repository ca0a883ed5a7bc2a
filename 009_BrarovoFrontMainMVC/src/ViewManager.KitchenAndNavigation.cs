/*
 * Kitchen and product-stock screens, license connections and screen-to-screen navigation for the
 * main window. Every screen change goes through SetScreenState, which exits the old ScreenState,
 * enters the new one, swaps the visible view in MainPanel, stores a matching start page for the
 * user and then raises ScreenChanged. Navigate pushes the current state onto stateStack before
 * switching, and TryNavigateBack pops states until one accepts re-entry. The back button, the
 * start-page logic and DisableGoBack all share stateStack, currentState and the CanNavigateBack
 * property that mirrors whether the stack is empty. Popups are shown through ShowPopup and
 * ShowPopupWithResult, each given a state built from the models passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Dapplo.Microsoft.Extensions.Hosting.Wpf;
using log4net;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Config;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Kitchen;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.CashServer.Services.Helpers;
using Brarovo.CashServer.Services.Licensing;
using Brarovo.CashServer.SqlServerCompact.Services;
using Brarovo.Common;
using Brarovo.Data;
using Brarovo.Framework.Attributes.Audit;
using Brarovo.Framework.Audit;
using Brarovo.Front.Api.Host.Core;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Communications;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CookingPlaceType;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CookingTask;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Extensions;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.Kds;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.Printers;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen.FilteredItems;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Management;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Management.FileSelector;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Management.Viewer;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.MovingRegistrator;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ProductAssemblyChart;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ProductStocks;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ProductVariations;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Reports.Base;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ReserveBadge;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ReserveSchema;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SectionSchema;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SessionSchema;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SoundAlarm;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Table;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Visitors;
using Brarovo.Front.Controllers.Core.Controllers.Models;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.Kitchen;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Main.MVC.States;
using Brarovo.Front.Main.MVC.States.Kitchen;
using Brarovo.Front.Main.MVC.States.ProductAssemblyChart;
using Brarovo.Front.Main.MVC.States.ProductStocks;
using Brarovo.Front.Model;
using Brarovo.Front.Model.Entities;
using Brarovo.Front.Model.ViewModels.Attendances;
using Brarovo.Front.Model.ViewModels.MovingRegisterator;
using Brarovo.Front.Model.ViewModels.Orders;
using Brarovo.Front.Model.ViewModels.ReservePresetting;
using Brarovo.Framework.Common;
using Brarovo.Framework.Config;
using Brarovo.Framework.Data;
using Brarovo.Framework.Serialization;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Menu;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Cameras;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CustomText;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Management.GlobalSettings;
using Controller = Brarovo.Front.Controllers.Core.Controller;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.KitchenService;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen.MdManager;
using Control = System.Windows.Controls.Control;
using Brarovo.Framework;
using Brarovo.Telemetry;

namespace Brarovo.Front.Main.MVC
{
    #pragma warning disable 612
    public sealed partial class ViewManager : DependencyObject, Brarovo.Front.Controllers.Core.Interfaces.IViewManager
    #pragma warning restore 612
    {
        #region Implementation of IViewManagerBase

        /// <summary>
        /// Raised from OnViewChanged after each completed SetScreenState, carrying the newly
        /// entered state and its view.
        /// </summary>
        public event EventHandler<ScreenChangedEventArgs> ScreenChanged;

        public IMessageBox MessageBox { get; }

        /// <summary>
        /// Returns the same MessageBox instance, typed as the base interface that API callers use.
        /// </summary>
        public IMessageBoxBase MessageBoxForApi
        {
            get { return MessageBox; }
        }

        public IPermissionChecker PermissionChecker { get; }

        public IBackgroundRunner BackgroundRunner { get; }

        public CallerDeterminator CallerDeterminator { get; }

        /// <summary>
        /// Offers every CashRegisterCloseEncashmentSetup value in a two-column chooser with the
        /// current value preselected, and returns whatever ShowChooserPopup returns.
        /// </summary>
        public Maybe<CashRegisterCloseEncashmentSetup> ShowCashRegisterCloseEncashmentSetupPopup(
            CashRegisterCloseEncashmentSetup currentCloseEncashmentSetup)
        {
            using (var chooserModel = ModelFactory.GetChooser<CashRegisterCloseEncashmentSetup>())
            {
                chooserModel.ColumnsCount = 2;
                foreach (var encashmentSetup in Enum.GetValues(typeof(CashRegisterCloseEncashmentSetup))
                    .Cast<CashRegisterCloseEncashmentSetup>())
                {
                    chooserModel.AddItem(encashmentSetup, null, true, encashmentSetup.ConvertToString());
                }

                // SingleOrDefault leaves SelectedItem null when no item matches and throws if more
                // than one item matches.
                chooserModel.SelectedItem =
                    chooserModel.Items.SingleOrDefault(item => item.Object == currentCloseEncashmentSetup);
                // The popup is shown with an empty title string.
                return ShowChooserPopup(chooserModel, String.Empty, null);
            }
        }

        #endregion
        

        #region Implementation of IViewManager

        public bool ShowProductAssemblyChart(IContainingProductAssemblyChartsModel model)
        {
            // The bool that the popup returns is passed straight back to the caller.
            return ShowPopupWithResult(new ProductAssemblyChartState(model));
        }

        public void ShowKitchenProductActionsPopup(
            IAllKitchenProductsModel allKitchenProductsModel,
            IKitchenOrderItemModel productModel,
            Brarovo.Front.Controllers.Interfaces.Kitchen.IKitchenScreenController kitchenScreenController)
        {
            // This overload acts on a single kitchen order item; the next one builds the same
            // state for a serve group.
            ShowPopup(new KitchenProductActionsState(allKitchenProductsModel, productModel, kitchenScreenController));
        }

        public void ShowKitchenProductActionsPopup(
            IAllKitchenProductsModel allKitchenProductsModel,
            IKitchenItemsGroupModel serveModel,
            Brarovo.Front.Controllers.Interfaces.Kitchen.IKitchenScreenController kitchenScreenController)
        {
            ShowPopup(new KitchenProductActionsState(allKitchenProductsModel, serveModel, kitchenScreenController));
        }

        public void ShowKitchenProductsFilterEditPopup(IAllKitchenProductsModel allKitchenProducts)
        {
            ShowPopup(new KitchenProductsFilterEditState(allKitchenProducts));
        }

        public void ShowUpdatedKitchenItemNotification(
            IKitchenItemNotificationModel updatedKitchenItemNotification)
        {
            // The duration depends on the flags. An added modifier that is not a product uses
            // KitchenModifierAddedPopUpDuration. A deleted product that is not a modifier uses
            // KitchenCloseDeletedDishPopUpDuration. Any other combination gets TimeSpan.Zero.
            TimeSpan? notificationDuration;
            if (updatedKitchenItemNotification.IsAdded && updatedKitchenItemNotification.IsModifier && !updatedKitchenItemNotification.IsProduct)
                notificationDuration = ServiceFactory.Instance.Config.KitchenSettings.KitchenModifierAddedPopUpDuration;
            else
            if (!updatedKitchenItemNotification.IsAdded && !updatedKitchenItemNotification.IsModifier && updatedKitchenItemNotification.IsProduct)
                notificationDuration = ServiceFactory.Instance.Config.KitchenSettings.KitchenCloseDeletedDishPopUpDuration;
            else
                notificationDuration = TimeSpan.Zero;
            // Only a null value from one of the two settings skips the popup; TimeSpan.Zero still
            // shows it, and the state decides what a zero duration means.
            if (notificationDuration == null)
                return;
            ShowPopup(new UpdatedKitchenItemNotificationState(updatedKitchenItemNotification, notificationDuration));
        }

        public void ShowCookingTimeModeNotification(ICookingTimeModeNotificationModel model)
        {
            ShowPopup(new CookingTimeModeNotificationState(model));
        }

        public void NavigateToKitchenProductsByOrder(bool keepCurrentStateInHistory)
        {
            Navigate(new KitchenProductsByOrderState(), keepCurrentStateInHistory);
        }

        public void NavigateToKitchenProductsByServe(bool keepCurrentStateInHistory)
        {
            Navigate(new KitchenProductsByServeState(), keepCurrentStateInHistory);
        }

        public void NavigateToKitchenProductsByProducts(bool keepCurrentStateInHistory)
        {
            Navigate(new KitchenProductsByProductsState(), keepCurrentStateInHistory);
        }

        public void NavigateToKitchenProductsByStatus(bool keepCurrentStateInHistory)
        {
            Navigate(new KitchenProductsByStatusState(), keepCurrentStateInHistory);
        }

        public void ShowKitchenFutureOrdersItemsPopup(IKitchenFutureOrdersItemsModel model)
        {
            ShowPopup(new KitchenFutureOrdersItemsState(model));
        }

        public void ShowKitchenProductsScreen(bool keepCurrentStateInHistory)
        {
            // The telemetry activity only records the configured default screen as a tag and is
            // disposed before navigating. It can be null, hence the null-conditional call.
            using (var activity = BrarovoActivity.TryStartActivity(nameof(ShowKitchenProductsScreen)))
            {
                activity?.SetTag(nameof(Services.Config.KitchenSettings.DefaultScreen),
                    Services.Config.KitchenSettings.DefaultScreen.ToString());
            }

            // KitchenProductsByStatus falls back to the by-products screen when grouping by status
            // is disabled. The by-products screen is reached only through that fallback. Any other
            // setting value throws NotSupportedException.
            switch (Services.Config.KitchenSettings.DefaultScreen)
            {
                case KitchenProductsScreen.KitchenProductsByStatus:
                    if (Services.Config.KitchenSettings.EnableKitchenProductsGroupingByStatus)
                         NavigateToKitchenProductsByStatus(keepCurrentStateInHistory);
                    else NavigateToKitchenProductsByProducts(keepCurrentStateInHistory);
                    break;
                case KitchenProductsScreen.KitchenProductsByOrder:
                    NavigateToKitchenProductsByOrder(keepCurrentStateInHistory);
                    break;
                case KitchenProductsScreen.KitchenProductsByServe:
                    NavigateToKitchenProductsByServe(keepCurrentStateInHistory);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        public void NavigateToProductStocks()
        {
            // Product stocks never keep the current screen in the back history.
            Navigate(new ProductStocksState(), false);
        }

        public void ShowProductStockActionsPopup(IProductStockModel productStockModel)
        {
            ShowPopup(new ProductStockActionsState(productStockModel));
        }

        #endregion

        #region Implementation of IViewManagerForApi

        /// <summary>
        /// Returns the disposable license connection for the given modules, or null when the
        /// license is insufficient; the message box is shown only if showErrorMessage is set.
        /// </summary>
        public IDisposable TryGetLicenseConnection(bool showErrorMessage, params int[] moduleIds)
        {
            // An empty array is not checked here; GetProgressbarMessage throws ArgumentException
            // for it, and that exception is not caught below.
            if (moduleIds == null)
                throw new ArgumentNullException(nameof(moduleIds));

            try
            {
                // Only InsufficientLicenseException is caught, whether it comes from requesting
                // the connections or from waiting on the task in ExecuteWithProgressBar.
                var task = Services.License.GetSingularConnections(moduleIds);
                return ExecuteWithProgressBar(task, GetProgressbarMessage(moduleIds));
            }
            catch (InsufficientLicenseException insufficientLicenseException)
            {
                if (showErrorMessage)
                {
                    MessageBox.ShowOk(
                        insufficientLicenseException.RejectMessage,
                        CommonLocalResources.InsufficientLicenseMessageTitle);
                }

                return null;
            }
        }

        /// <summary>
        /// Builds the progress text from module names. For one id the singular resource gets that
        /// module's name. For two ids whose names are A and B, the plural resource gets "A, B".
        /// </summary>
        private static String GetProgressbarMessage(ICollection<int> moduleIds)
        {
            if (moduleIds == null)
                throw new ArgumentNullException(nameof(moduleIds));

            switch (moduleIds.Count)
            {
                case 0:
                    throw new ArgumentException("Module ids is empty.", nameof(moduleIds));

                case 1:
                    return String.Format(
                        CommonLocalResources.GetLicenseConnectionProgressBarMessage,
                        Licensing.Core.ModuleId.GetName(moduleIds.Single()));

                default:
                    return String.Format(
                        CommonLocalResources.GetLicenseConnectionsProgressBarMessage,
                        moduleIds.Select(Licensing.Core.ModuleId.GetName).Join(", "));
            }
        }

        #endregion

        /// <summary>
        /// Returns false when the target state's BeforeEnter refuses entry. By then the "from"
        /// entry has been logged and popups are closed, but history and the current screen are
        /// unchanged.
        /// </summary>
        private Boolean Navigate(ScreenState screenState, Boolean keepCurrentStateInHistory = true)
        {
            ActionLog.Instance.LogNavigationFrom(currentState?.GetType());

            // Any popup that cannot be closed aborts navigation with an exception rather than a
            // false result.
            if (!TryClosePopups())
                throw new InvalidOperationException("Cannot navigate to another screen while there are unclosable popups on current screen.");

            if (!screenState.BeforeEnter(currentState, false))
                return false;

            // On the very first navigation there is no current state, so nothing is pushed.
            if (currentState != null && keepCurrentStateInHistory)
            {
                stateStack.Push(currentState);

                UpdateCanNavigateBack();
            }
            
            // History is pushed before SetScreenState, so if SetScreenState throws, the pushed
            // state stays on the stack.
            SetScreenState(screenState);

            ActionLog.Instance.LogNavigationTo(screenState.GetType());
            return true;
        }
        
        /// <summary>
        /// Routed handler for the back command. It uses the safe variant so that an empty history
        /// leads to the start page or a UI lock instead of an exception.
        /// </summary>
        private void GoBack(Object sender, RoutedEventArgs e)
        {
            NavigateBackSafe();
        }

        /// <summary>
        /// Pops history until a state's BeforeEnter accepts backward entry. Rejected states are
        /// discarded, not restored. For a stack of A then B on top, where B refuses and A accepts,
        /// A is entered and the stack ends up empty.
        /// </summary>
        public Boolean TryNavigateBack()
        {
            ActionLog.Instance.LogNavigationBackFrom(currentState?.GetType());

            if (!CanNavigateBack)
                return false;

            ScreenState destination;
            do
            {
                // If every remaining state refuses, the stack is left empty and the method returns
                // false.
                if (stateStack.Count == 0)
                    return false;
                destination = stateStack.Pop();
                UpdateCanNavigateBack();
            } while (!destination.BeforeEnter(currentState, navigatingBackward: true));

            // A login screen is never re-entered by going back. It has already been popped at this
            // point, so it is gone from history.
            if (destination is LoginScreenState)
                return false;

            SetScreenState(destination);

            ActionLog.Instance.LogNavigationBackTo(destination.GetType());
            return true;
        }
        
        /// <summary>
        /// Throwing variant for callers that treat a failed back navigation as an error.
        /// </summary>
        public void NavigateBack()
        {
            if (!TryNavigateBack())
                throw new InvalidOperationException("Couldn't navigate back.");
        }

        /// <summary>
        /// Tries going back, then the start page, and locks the UI only when both fail.
        /// </summary>
        public void NavigateBackSafe()
        {
            if (TryNavigateBack() || NavigateToStartPage())
                return;

            LockUI();
            Log.Warn("Locked UI because couldn't navigate back.");
        }

        /// <summary>
        /// Returns false when there is no current user or the user has no personal session.
        /// Otherwise it always navigates somewhere or falls through the switch, and returns true
        /// after clearing history.
        /// </summary>
        public Boolean NavigateToStartPage()
        {
            if (CurrentUser == null || !Services.Users.HasPersonalSession(CurrentUser))
                return false;
            // A user with no permissions gets the personal page with logout on back, and the
            // start-page setting is ignored.
            if (ModelFactory.ActiveSession.CurrentUserPermissions.Count == 0)
            {
                NavigateToUserPersonalPage(CurrentUser, mustLogoutOnBack: true);
                DisableGoBack();
                return true;
            }

            // Waiters are refreshed before any order screen is chosen.
            ModelFactory.UpdateAllWaiters();
            // StartPage values not listed here navigate nowhere, yet history is still cleared and
            // true is returned.
            switch (Services.Users.StartPage)
            {
                case UserStartPage.AdditionalOperations:
                    NavigateToAdditionalOperations();
                    break;
                case UserStartPage.Orders:
                    if (!NavigateToOrderStartPage())
                        NavigateToAdditionalOperations();
                    break;
                case UserStartPage.OrdersLastView:
                    if (!NavigateToOrdersStartPage())
                        NavigateToAdditionalOperations();
                    break;
            }
            // Clearing history stops the back button from returning to screens shown before the
            // start page, such as login.
            DisableGoBack();
            return true;
        }

        /// <summary>
        /// Succeeds only when at least one open order passes the fast-food filter and the fast-food
        /// edit navigation itself succeeds.
        /// </summary>
        private Boolean NavigateToOpenedOrderEdit()
        {
            return ModelFactory.AllOrders.CurrentOpenedOrders.Any(orderInfo => orderInfo.FastFoodOpenedOrdersFilter())
                && NavigateToOrderEditFastFood(true);
        }

        /// <summary>
        /// Picks the order screen used when the start page is Orders. Fast food requires
        /// CAN_HAVE_ORDERS. Restaurant requires any one of three permissions, and the most recently
        /// closed order decides between the tabs screen and the open-order edit.
        /// </summary>
        private Boolean NavigateToOrderStartPage()
        {
            switch (Services.Config.Routine)
            {
                case CashServerRoutine.FastFood:
                    return CurrentUser.Allowed(Permission.CAN_HAVE_ORDERS)
                        && NavigateToOrderEditFastFood(true);

                case CashServerRoutine.Restaurant:
                    if (!CurrentUser.AllowedAny(Permission.CAN_HAVE_ORDERS, Permission.CAN_AUTH_PAYMENT,
                        Permission.CAN_ACCESS_OTHERS_TABLES))
                    {
                        return false;
                    }

                    // Reads all order entities and keeps only closed ones; with no closed orders
                    // lastOrder is null and the tab check below is false.
                    var lastOrder =
                        Services.FrontEntities.GetAll<IBaseOrderEntity>()
                            .Where(order => order.Status == OrderStatus.CLOSED)
                            .OrderByDescending(order => order.CloseInfo.CloseTime)
                            .FirstOrDefault();

                    // The tabs screen is used only when the last closed order had a tab name, the
                    // group is in tab mode and the user's orders view is Tabs.
                    if (lastOrder?.TabName != null
                        && ModelFactoryBase.Instance.GroupSettings.IsTabMode
                            && Services.Users.OrdersView == OrdersViewMode.Tabs)
                    {
                        return Controller.ViewManager.NavigateToTabsByWaiter(true);
                    }
                    return NavigateToOpenedOrderEdit();

                default:
                    throw new UnsupportedEnumValueException<CashServerRoutine>("Routine", Services.Config.Routine);
            }
        }

        /// <summary>
        /// Counterpart for the OrdersLastView start page. Fast food goes to the open-order edit,
        /// and restaurant goes to the last orders view after the same permission check.
        /// </summary>
        private Boolean NavigateToOrdersStartPage()
        {
            switch (Services.Config.Routine)
            {
                case CashServerRoutine.FastFood:
                    return CurrentUser.Allowed(Permission.CAN_HAVE_ORDERS) && NavigateToOpenedOrderEdit();

                case CashServerRoutine.Restaurant:
                    return CurrentUser.AllowedAny(Permission.CAN_HAVE_ORDERS, Permission.CAN_AUTH_PAYMENT, Permission.CAN_ACCESS_OTHERS_TABLES) && NavigateToOrdersLastView();

                default:
                    throw new UnsupportedEnumValueException<CashServerRoutine>("Routine", Services.Config.Routine);
            }
        }

        /// <summary>
        /// Очищает историю навигации назад.
        /// </summary>
        public void DisableGoBack()
        {
            stateStack.Clear();
            // Must follow every change to stateStack so that the bound CanNavigateBack stays in
            // step with it.
            UpdateCanNavigateBack();
        }

        /// <summary>
        /// Backed by a read-only dependency property so the UI can bind to it. It is written only
        /// through UpdateCanNavigateBack.
        /// </summary>
        public Boolean CanNavigateBack
        {
            get { return (Boolean) GetValue(CanNavigateBackPropertyKey.DependencyProperty); }
            private set { SetValue(CanNavigateBackPropertyKey, value.ToBoxedBool()); }
        }

        private void UpdateCanNavigateBack()
        {
            CanNavigateBack = stateStack.Count > 0;
        }

        /// <summary>
        /// Throws if a navigation is already running, for example when Exit or Enter of a state
        /// navigates again. The flag is reset in finally even when a step throws, and currentState
        /// changes only after every step has succeeded.
        /// </summary>
        private void SetScreenState(ScreenState screenState)
        {
            if (screenState == null)
                throw new ArgumentNullException(nameof(screenState));
            View view;
            try
            {
                if (navigationInProcess)
                    throw new InvalidOperationException("Cannot navigate to another screen while previous navigation in progress.");
                navigationInProcess = true;
                var oldView = currentState?.View;
                // The user's start page is updated before the old state exits, so it is stored
                // even if Exit or Enter later throws.
                UpdateStartPage(screenState);
                currentState?.Exit(screenState);
                screenState.Enter();
                view = screenState.View;
                ChangeView(oldView, view);
                currentState = screenState;
            }
            finally
            {
                navigationInProcess = false;
            }
            // Both run after the reentrancy flag is cleared, so ScreenChanged handlers and
            // AfterEnter may start another navigation.
            OnViewChanged(screenState, view);
            screenState.AfterEnter();
        }

        private void OnViewChanged(IScreenState screenState, View view)
        {
            ScreenChanged?.Invoke(this, new ScreenChangedEventArgs(screenState, view));
            screenState?.NotifyScreenChanged();
        }

        /// <summary>
        /// Views stay in MainPanel once added and are only collapsed, so revisiting a screen reuses
        /// its view. After the loop, only newView is visible, and every child is collapsed when
        /// newView is null.
        /// </summary>
        private void ChangeView(View oldView, View newView)
        {
            // Re-entering a state whose view is already shown changes nothing here.
            if (Equals(oldView, newView))
                return;
            if (oldView != null)
                oldView.Visibility = Visibility.Collapsed;
            ResetChildrenIfRequired();
            if (newView != null && !MainPanel.Children.Contains(newView))
                MainPanel.Children.Add(newView);
            ResetTouches();
            foreach (UIElement child in MainPanel.Children)
                child.Visibility = (child == newView) ? Visibility.Visible : Visibility.Collapsed;
            newView?.Focus();
        }

        /// <summary>
        /// Обновляет стартовый экран в соответствии с <see cref="GetStartPageForState(IScreenState)"/>.
        /// </summary>
        private static void UpdateStartPage(IScreenState state)
        {
            if (state == null)
                throw new ArgumentNullException(nameof(state));
            
            var startPageForState = GetStartPageForState(state);
            if (startPageForState == null)
                return;
            
            var startPage = startPageForState.Value.First;
            var ordersView = startPageForState.Value.Second;
            // && binds tighter than ||, so the orders view is compared only when the mapping
            // supplies one.
            if (startPage != Services.Users.StartPage || ordersView != null && ordersView != Services.Users.OrdersView)
            {
                Services.Users.StartPage = startPage;
                if (ordersView != null)
                    Services.Users.OrdersView = ordersView.Value;
            }
        }

        /// <summary>
        /// Loading, login and shutdown screens never change the start page. In fast food every
        /// other state maps to Orders with no view. In restaurant mode the listed states map as
        /// shown, and unlisted states return null, leaving the settings as they are.
        /// </summary>
        private static Pair<UserStartPage, OrdersViewMode?>? GetStartPageForState(IScreenState state)
        {
            switch (state)
            {
                case LoadingScreenState _:
                case LoginScreenState _:
                case ShutdownScreenState _:
                    return null;
            }
            if (Services.Config.Routine == CashServerRoutine.FastFood)
                return Tuples.Pair(UserStartPage.Orders, (OrdersViewMode?)null);
            switch (state)
            {
                case SectionSchemaState _:
                    return Tuples.Pair(UserStartPage.OrdersLastView, (OrdersViewMode?)OrdersViewMode.Tables);
                case OrdersByAllTablesState _:
                    return Tuples.Pair(UserStartPage.OrdersLastView, (OrdersViewMode?)OrdersViewMode.AllTables);
                case OrdersByWaiterState _:
                    return Tuples.Pair(UserStartPage.OrdersLastView, (OrdersViewMode?)OrdersViewMode.ByWaiter);
                case TabsByWaiterState _:
                    return Tuples.Pair(UserStartPage.OrdersLastView, (OrdersViewMode?)OrdersViewMode.Tabs);
                case OrderEditFastFoodState _:
                    return Tuples.Pair(UserStartPage.Orders, (OrdersViewMode?)null);
                case OrderEditState _:
                    return Tuples.Pair(UserStartPage.OrdersLastView, (OrdersViewMode?)null);
                case AttendancesViewState _:
                case AttendancesEditState _:
                case ReservesScreenState _:
                case AdditionalOperationsState _:
                case DeliveriesScreenState _:
                    return Tuples.Pair(UserStartPage.AdditionalOperations, (OrdersViewMode?)null);
            }
            return null;
        }
    }
}
