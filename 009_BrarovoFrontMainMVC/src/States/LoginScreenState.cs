/*
 * Login or lock screen whose content follows the model's BlockPage: the plain login view, the
 * courier deliveries list, orders by waiter or orders by section. The constructor creates the
 * login model and tints the top bar for the plain login page, and Exit restores the window
 * background. AfterEnter overlays a glass pane on the main panel for the order-management pages,
 * suspends the logout timer and shows login text on the customer display. Exit removes the pane,
 * restarts the logout timer when one is configured and no stop is requested, and clears the
 * display.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Brarovo.CashServer.Services.Core;
using Brarovo.Front.Common;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Controllers;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Main;
using Brarovo.Front.Views;
using Brarovo.Front.Common.Ui.AttachedServices;
using Brarovo.Front.Common.Ui.Extensions;
using Brarovo.Front.Common.Ui.Resources.Theme;
using Brarovo.Front.Common.Ui.UserControls;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class LoginScreenState : ScreenState, IPbxAllowedScreenState, ITapiAllowedScreenState
    {
        private readonly ILoginModel model;
        /// <summary>
        /// Not hit-test visible, so it covers the main panel visually without taking clicks.
        /// </summary>
        private readonly GlassPane glassPane = new GlassPane {IsHitTestVisible = false};
        /// <summary>
        /// Read from the model each time; the constructor and Exit both test it, so the top bar
        /// brush is set and restored only for the plain login page.
        /// </summary>
        internal BlockPageType BlockPage => model.BlockPage;

        public LoginScreenState() : base(null)
        {
            model = AddDisposable(ViewState.ModelFactory.GetLogin());
            if (BlockPage == BlockPageType.None)
            {
                ViewState.ModelFactory.StatusBar.TopBarPanelBrush = ThemeManager.LoginView_Top_Background;
            }
        }

        /// <summary>
        /// Casts the WPF main window to IMainWindow; the glass pane is added to and removed from
        /// this panel.
        /// </summary>
        private static UIElementCollection MainPanelChildren => ((IMainWindow) Application.Current.MainWindow).MainPanel.Children;

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            return true; //окей
        }

        public override void Enter()
        {
            // The login controller is registered as the keyboard controller for every block page,
            // not only for the login view.
            RegisterKeyboardController(AddDisposable(ViewState.ControllerFactory.GetLogin(model, InputEvents)));
            switch (model.BlockPage)
            {
                case BlockPageType.CourierDeliveries:
                    // Taken from the factory without AddDisposable, so this state does not dispose
                    // it; its search filter is cleared on each entry.
                    IWaitingForCourierDeliveriesListModel deliveriesListModel = ViewState.ModelFactory.GetWaitingToCourierDeliveriesList();
                    deliveriesListModel.WaitingForCourierDeliveriesFilterSearchString = String.Empty;
                    AddDisposable(ViewState.ControllerFactory.GetWaitingToCourierDeliveriesList(model));
                    View = ViewState.ViewFactory.GetView<WaitingToCourierDeliveriesScreenView>(deliveriesListModel);
                    break;
                case BlockPageType.WaitersOrderManagement:
                    // A shared model, so each entry clears the selected waiter and resets the mode
                    // to Normal.
                    var allWaitersModel = ViewState.ModelFactory.AllWaiters;
                    allWaitersModel.SelectedWaiter = null;
                    allWaitersModel.Mode = ManageOrdersMode.Normal;
                    View = ViewState.ViewFactory.GetView<OrdersByAllTablesView>(allWaitersModel);
                    break;
                case BlockPageType.TableSectionsOrderManagement:

                    var sectionModel = ViewState.ModelFactory.SectionSchema;
                    // The section page also resets the shared all-waiters mode to Normal.
                    ViewState.ModelFactory.AllWaiters.Mode = ManageOrdersMode.Normal;
                    View = ViewState.ViewFactory.GetView<OrdersBySectionView>(sectionModel);
                    break;
                case BlockPageType.None:
                    // The background image is converted and stored on the model before the view is
                    // created.
                    model.BrarovoImage = ViewState.Services.BackgroundImage.Image.ToBitmapImage();
                    var loginView = ViewState.ViewFactory.GetView<LoginView>(model);
                    View = loginView;
                    break;
            }
        }

        public override void AfterEnter()
        {
            // The Contains check keeps the pane from being added twice; it is added for any page
            // other than the plain login and the courier deliveries.
            if (!MainPanelChildren.Contains(glassPane) 
                && model.BlockPage.NotIn(BlockPageType.None, BlockPageType.CourierDeliveries))
            {
                MainPanelChildren.Add(glassPane);
            }

            // The object returned by SuspendLogoutTimer is registered with the state's
            // disposables.
            AddDisposable(MainControllerInstance.Instance.SuspendLogoutTimer());
            ViewState.Services.LocalDevices.CustomerDisplay.ShowLoginViewText();
        }

        public override void Exit(IScreenState screenState)
        {
            MainPanelChildren.Remove(glassPane);
            // No restart while the main controller has a stop requested, and a LogoutTime of zero
            // or less leaves the timer off.
            if (!MainControllerInstance.Instance.StopRequested)
            {
                if (ViewState.Services.Config.CashServerConfig.LogoutTime > 0)
                {
                    MainControllerInstance.Instance.StartLogoutTimer();
                }
            }

            ViewState.Services.LocalDevices.CustomerDisplay.ClearTextDelayed();
            if (BlockPage == BlockPageType.None)
            {
                ViewState.ModelFactory.StatusBar.TopBarPanelBrush = ThemeManager.Window_Background;
            }
            // The base exit runs last, after the pane, timer, display and brush are dealt with.
            base.Exit(screenState);
        }

        public override void NotifyScreenChanged()
        {
            ViewState.Services.ApiExtensions.Notifications.NotifyOnLockScreenChanged();
        }
    }
}
