/*
 * Screen state showing the details of one closed order, either a current closed order or a past
 * order, optionally navigable within a list of orders. BeforeEnterOverrideImpl checks that the
 * order still exists and refreshes the model to the factory's current instance. It checks the view
 * permission on the first entry only if the constructor asked for it, and on every later entry.
 * Enter picks controllers by where the order came from. Exit drops the model of a storned order,
 * so with a navigation list a later entry is refused.
 */
using System;
using System.Linq;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Views;
using Brarovo.Framework.Services;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние отображения закрытого заказа
    /// </summary>
    internal sealed class ClosedOrderDetailsState : ScreenState, ILicensableState
    {
        private IClosedOrderBaseModel closedOrder;
        /// <summary>
        /// Kept separately because closedOrder can become null on Exit, while the id is still
        /// needed for lookups and notifications.
        /// </summary>
        private readonly Guid closedOrderId;
        /// <summary>
        /// Starts as the constructor flag and becomes true after the first successful entry, so
        /// every later entry checks the permission.
        /// </summary>
        private bool checkPermissions;
        /// <summary>
        /// Optional list to navigate within; when it is null, the order is looked up among all
        /// closed orders.
        /// </summary>
        private readonly IReadOnlyObservableCollection<IClosedOrderBaseModel> filteredOrdersNavigation;

        
        public ClosedOrderDetailsState(IClosedOrderBaseModel order, bool checkPermissionsAtFirstNavigate, IReadOnlyObservableCollection<IClosedOrderBaseModel> filteredOrdersNavigation = null)
            : base(null)
        {
            if (order == null)
                throw new ArgumentNullException("order");
            closedOrder = order;
            closedOrderId = order.Id;
            checkPermissions = checkPermissionsAtFirstNavigate;
            this.filteredOrdersNavigation = filteredOrdersNavigation;
        }
        public System.Collections.Generic.IEnumerable<int> LicenseModuleIds
        {
            get { yield return 100; }
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            return BeforeEnterOverrideImpl();
        }

        /// <summary>
        /// Returns false to cancel navigation; BeforeEnterOverride only delegates here.
        /// </summary>
        internal bool BeforeEnterOverrideImpl()
        {
            //  Check if this order exists
            if (filteredOrdersNavigation == null)
            {
                // Without a navigation list, existence is checked by id among all closed orders.
                // With a list, a null model (cleared on Exit after a storno) means the order is
                // gone.
                if (!ViewState.ModelFactory.AllOrders.ClosedOrdersContainsId(closedOrderId))
                    return false;
            }
            else
                if (closedOrder == null)
                    return false;

            if (closedOrder is IPastOrderModel)
            {
                // A past order is fetched again from the factory by its PastOrder and replaces the
                // stored model when it is a different instance.
                var pastOrderModel = ViewState.ModelFactory.GetPastOrder(((IPastOrderModel)closedOrder).PastOrder);
                if (closedOrder == null || pastOrderModel != closedOrder)
                    closedOrder = pastOrderModel;
            }
            else
            {
                // Otherwise the model found by id replaces the stored one when it differs; if none
                // is found, the old model is kept.
                var closedOrderInfoModel = ViewState.ModelFactory.AllOrders.GetClosedOrderById(closedOrderId);
                if (closedOrderInfoModel != null)
                {
                    if (closedOrder == null || closedOrderInfoModel != closedOrder)
                        closedOrder = closedOrderInfoModel;
                }
            }
            //  Check view closed oreder permission
            if (checkPermissions && ViewState.MessageBox.ShowCheckPermission(Permission.CAN_VIEW_CLOSED_ORDERS) == null)
                return false;
            
            // Set only after the permission check passes, so a refused first entry keeps the
            // original flag.
            checkPermissions = true;
            return true;
        }

        public override void Enter()
        {
            var allOrders = ViewState.ModelFactory.AllOrders;
            // Membership in the current closed orders decides the navigation list and the
            // controllers. For example, with no navigation list and an order not found there, only
            // a details controller is added and no navigation controller.
            var isFromAll = allOrders.CurrentClosedOrders.Contains(closedOrder);
            var closedOrderDetailsViewModel = AddDisposable(ViewState.ModelFactory.GetClosedOrderDetailsView(closedOrder,
                                                                                       filteredOrdersNavigation ??
                                                                                       (isFromAll ? allOrders.CurrentClosedOrders : null)));
            View = ViewState.ViewFactory.GetView<ClosedOrderDetailsView>(closedOrderDetailsViewModel);
            if (filteredOrdersNavigation == null && !isFromAll)
            {
                AddDisposable(ViewState.ControllerFactory.GetClosedOrderDetails(closedOrderDetailsViewModel, LockedObjectsToken));
            }
            else
            {
                // For IClosedOrderInfoModel orders, a storno observer for the order id is created
                // and handed to the details controller.
                if (closedOrder is IClosedOrderInfoModel)
                {
                    var controllerClosedOrderRemovingObserver = AddDisposable(ViewState.ControllerFactory.GetCurrentTerminalOrderStornoObserve(closedOrder.Id));
                    AddDisposable(ViewState.ControllerFactory.GetClosedOrderDetails(closedOrderDetailsViewModel, LockedObjectsToken, controllerClosedOrderRemovingObserver));
                }
                else
                    AddDisposable(ViewState.ControllerFactory.GetClosedOrderDetails(closedOrderDetailsViewModel, LockedObjectsToken));
                // Navigation uses the given list, or else all current closed orders.
                AddDisposable(ViewState.ControllerFactory.GetClosedOrdersNavigation(filteredOrdersNavigation ?? allOrders.CurrentClosedOrders));
            }
        }

        public override void Exit(IScreenState screenState)
        {
            base.Exit(screenState);
            // A storned order's model is dropped: for current orders through BaseOrder.IsStorned,
            // and for past orders through Storned, where null counts as not storned.
            switch (closedOrder)
            {
                case IClosedOrderInfoModel closedOrderInfoModel:
                {
                    if (closedOrderInfoModel.BaseOrder.IsStorned())
                    {
                        closedOrder = null;
                    }

                    break;
                }

                case IPastOrderModel pastOrderModel:
                {
                    if (pastOrderModel.PastOrder.Storned.GetValueOrDefault())
                    {
                        closedOrder = null;
                    }

                    break;
                }
            }
        }

        public override void NotifyScreenChanged()
        {
            // A notification is sent only for IClosedOrderInfoModel orders, looking up the common
            // order entity by the kept id.
            if (closedOrder is IClosedOrderInfoModel)
                ViewState.Services.ApiExtensions.Notifications.NotifyOnClosedOrderScreenChanged(ViewState.Services.FrontEntities.Get<Brarovo.CashServer.Services.Data.Orders.ICommonOrderEntity>(closedOrderId));
        }


    }
}
