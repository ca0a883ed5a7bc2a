/*
 * Base for the order list screens, which all share the AllWaiters model. BeforeEnterOverride
 * admits only a user who holds at least one of three permissions. Enter sets up the table
 * controllers, an optional card-bound order search and the external UI operations, then builds
 * view T over AllWaiters. Exit resets the AllWaiters mode only when leaving for a screen that is
 * not derived from this base, so switching between the table and waiter views keeps the mode.
 */
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Front.Common;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Controllers.Core.Interfaces;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Экран с заказами
    /// </summary>
    internal abstract class OrdersViewStateBase<T> : ScreenState, ILicensableState
        where T : View, new()
    {
        protected OrdersViewStateBase()
            : base(null)
        {
        }

        /// <summary>
        /// Virtual, so a subclass may yield other module ids.
        /// </summary>
        public virtual IEnumerable<int> LicenseModuleIds
        {
            get
            {
                yield return 101;
                yield return 100;
            }
        }

        /// <summary>
        /// Входим из GoTo на экран заказов.
        /// </summary>
        public sealed override void Enter()
        {
            AddDisposable(ViewState.ControllerFactory.GetTables());
            // The navigation controller is registered for keyboard input rather than added with
            // AddDisposable.
            RegisterKeyboardController(ViewState.ControllerFactory.GetTablesNavigation());
            if (ViewState.ModelFactory.GroupSettings.EntryCardEnabled)
            {
                // Card-bound order search is set up only when EntryCardEnabled is true in the
                // group settings, and it listens on InputEvents.
                AddDisposable(ViewState.ControllerFactory.GetCommonCardBoundOrderSearch(InputEvents));
            }
            // The config value is copied into the shared AllWaiters model on every entry, before
            // the view is built over it.
            ViewState.ModelFactory.AllWaiters.CanEditOrderWithFiscalizationErrorSetting = ViewState.Services.Config.CanEditOrderWithFiscalizationError;
            ExternalUiOperations = AddDisposable(ViewState.ControllerFactory.GetExternalUiOperations());

            // T is resolved through the view factory with AllWaiters as its model.
            View = ViewState.ViewFactory.GetView<T>(ViewState.ModelFactory.AllWaiters);
        }

        protected sealed override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            return CheckAnyScreenPermissions();
        }

        public override void Exit(IScreenState screenState)
        {
            base.Exit(screenState);

            // screenState is null when the application exits. IsGenericSubclassOf compares against
            // the open generic type. For example, leaving OrdersByWaiterState for
            // OrdersByAllTablesState keeps the Mode, while leaving for OrderEditState sets it to
            // None.
            if (screenState == null ||
                !screenState.GetType().IsGenericSubclassOf(typeof (OrdersViewStateBase<>)))
            {
                ViewState.ModelFactory.AllWaiters.Mode = ManageOrdersMode.None;
            }
        }

        private static bool CheckAnyScreenPermissions()
        {
            var currentUser = ViewState.ModelFactory.ActiveSession.CurrentUser;
            // A null current user is refused. Holding any one of the three permissions is enough.
            return currentUser != null && currentUser.AllowedAny(
                Permission.CAN_HAVE_ORDERS,
                Permission.CAN_ACCESS_OTHERS_TABLES,
                Permission.CAN_AUTH_PAYMENT);
        }
    }
}
