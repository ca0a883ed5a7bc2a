/*
 * Runs the table-service editing screen for one open order. BeforeEnterOverride decides whether
 * the screen may open and takes the order lock. Enter builds the edit view model, the view and its
 * controllers, and registers each of them with AddDisposable so they share the state's lifetime.
 * Exit prints, may reset discounts and saves a linked reserve before the screen is left. The lock
 * token given to the constructor is passed to every controller and service call that changes the
 * order. AfterEnter runs an optional fast cancel once, after entry.
 */
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Front.Common;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Controllers.Core;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.VoIP;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    ///     Экран редактирования заказа
    /// </summary>
    internal sealed class OrderEditState : ScreenState, IOrderEditState, IPbxAllowedScreenState, ILicensableState
    {
        /// <summary>
        /// Both constructors reject Guid.Empty. The order is looked up again by this id in
        /// BeforeEnterOverride, Enter and NotifyScreenChanged rather than being stored.
        /// </summary>
        private readonly Guid orderId;
        /// <summary>
        /// Set in Enter. Exit reads its Order and Order.Builder, so Exit relies on Enter having
        /// run.
        /// </summary>
        private IOrderEditViewModel orderEdit;
        /// <summary>
        /// Указывает, входим ли мы в экран редактирования с целью выбора указанного заказа (в случае указания для оплаты через VoIP)
        /// </summary>
        private readonly bool selectOrderMode;
        /// <summary>
        /// Created in Enter. Exit uses it to suspend timer updates and external edits around exit
        /// printing, and AfterEnter uses it for the fast cancel.
        /// </summary>
        private IOrderEditController OrderEditController { get; set; }

        /// <summary>
        /// Нужно ли при открытии вызывать FastCancelOpenedOrder 
        /// </summary>
        private bool fastCancel;

        /// <summary>
        /// Информация для предопределённой отмены заказа. Необходимо при открытии вызывать состояние отмены заказа 
        /// </summary>
        private readonly OrderCancelInfo orderCancelInfo;

        /// <summary>
        /// Passes a null lock token to the base. fastCancel stays false and orderCancelInfo stays
        /// null, so no cancel runs after entry.
        /// </summary>
        public OrderEditState(Guid orderId, bool selectOrderMode)
            : base(null)
        {
            if (orderId == Guid.Empty)
            {
                // An empty id is reported as ArgumentNullException, the same way as a missing
                // argument.
                throw new ArgumentNullException(nameof(orderId));
            }

            this.orderId = orderId;
            this.selectOrderMode = selectOrderMode;
        }

        /// <summary>
        /// With fastCancel true, AfterEnter starts cancellation with orderCancelInfo, which may be
        /// null.
        /// </summary>
        public OrderEditState(Guid orderId, bool selectOrderMode, ILockedObjectsToken token, bool fastCancel = false, OrderCancelInfo orderCancelInfo = null) 
            :base(token)
        {
            if (orderId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(orderId));
            }

            this.orderId = orderId;
            this.selectOrderMode = selectOrderMode;
            this.orderCancelInfo = orderCancelInfo;
            this.fastCancel = fastCancel;
        }

        /// <summary>
        /// These are the same two module ids that OrdersViewStateBase yields. The iterator is lazy,
        /// so every enumeration produces them again.
        /// </summary>
        public IEnumerable<int> LicenseModuleIds
        {
            get
            {
                yield return 101;
                yield return 100;
            }
        }

        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // TryGet is used, so a missing order leads to the refusal below instead of an
            // exception here.
            var order = ViewState.Services.FrontEntities.TryGet<IBaseOrderEntity>(orderId);

            // This runs before the null check, and a null order is not IDeliveryOrder, so it falls
            // through. A delivery order throws here instead of only refusing entry.
            if (order is IDeliveryOrder)
            {
                throw new InvalidOperationException($"Can't access delivery order #{order.Number} ({order.Id}) as common TableService order.");
            }
            // A missing order or one whose status is not open returns false, and entry into the
            // screen is refused.
            if (order == null || !order.Status.IsOpenStatus())
            {
                return false;
            }

            var session = ViewState.ModelFactory.ActiveSession;
            
            // Едем в FastFood фронте, заказ фастфудный - не пускаем
            if (ViewState.ModelFactory.GroupSettings.Routine == CashServerRoutine.FastFood && order.IsFastFoodOrder())
            {
                // A fast-food order is refused only when the group routine is FastFood.
                return false;
            }

            // The second argument is true on forward navigation and false when coming back. If the
            // lock does not succeed, entry is refused.
            var orderLock = order.GetLock(LockedObjectsToken, !navigatingBackward);
            if (!orderLock.IsSuccessLock)
            {
                return false;
            }

            // Лока достаточно, чтобы разделить состояние внешних и локальных изменений
            AddLockHolder(orderLock);

            // Если вернулись на экран (например, с оплаты) - нужно проверить права 
            if (navigatingBackward
                && !ViewState.Services.Orders.HasEditPermissions(order, session.CurrentUser))
            {
                // Permissions are rechecked only when navigating backward. At this point
                // AddLockHolder has already registered the lock, even if entry is refused here.
                return false;
            }

            // A non-null result is registered so it is disposed with the state. A null result is
            // simply ignored.
            var checkDisposable = ViewState.Services.BraratroCard51.CheckLicenseConnectionOrGetNew();
            if (checkDisposable != null)
            {
                AddDisposable(checkDisposable);
            }

            return true;
        }

        public override void Enter()
        {
            // Get is used rather than TryGet because BeforeEnterOverride has already confirmed the
            // order exists.
            var order = ViewState.Services.FrontEntities.Get<IBaseOrderEntity>(orderId);

            // Both the order model and the edit view model built on it are registered for disposal
            // with the state.
            var orderModel = AddDisposable(ViewState.ModelFactory.AllOrders.GetOrderDisposable(order)); 
            orderEdit = AddDisposable(ViewState.ModelFactory.GetOrderEditView(orderModel));
            // выделяем редактируемый заказ в списке заказов
            ViewState.ModelFactory.AllOrders.SelectedOrderInfo = ViewState.ModelFactory.AllOrders.TryGetOpenedOrderInfoById(orderId);
            // SelectOrderMode and TopBarExpanded are set on the view before it is assigned to
            // View.
            var modelInterface = ViewState.ViewFactory.GetView<OrderEditView>(orderEdit);
            modelInterface.SelectOrderMode = selectOrderMode;
            modelInterface.TopBarExpanded = false;

            View = modelInterface;

            // The controller receives the Menu, Order and ProductSearch parts of one edit model,
            // together with the lock token and InputEvents. Its edits therefore go through the
            // token that holds the lock taken in BeforeEnterOverride.
            OrderEditController = ViewState.ControllerFactory.GetOrderEdit(
                orderEdit.Menu, orderEdit.Order, orderEdit.ProductSearch, LockedObjectsToken, InputEvents);
            AddDisposable(OrderEditController);

            // The dynamic region, fast menu and product search controllers work on parts of the
            // same edit model and are disposed with the state.
            AddDisposable(ViewState.ControllerFactory.GetDynamicRegion(orderEdit.Menu.DynamicRegion));
            AddDisposable(ViewState.ControllerFactory.GetFastMenu(orderEdit.Menu.FastMenu));
            AddDisposable(ViewState.ControllerFactory.GetProductSearch(orderEdit.ProductSearch, InputEvents));

            AddDisposable(ViewState.ModelFactory.AllProducts.TrackProductBatchesExpirationInfo());
            // The order's discounts are refreshed in BraratroCard51DiscountsCaching only when
            // BraratroCard51 reports IsAvailable.
            if (ViewState.Services.BraratroCard51.IsAvailable)
            {
                ViewState.Services.BraratroCard51DiscountsCaching.UpdateOrderSilent(order);
            }
            // Registered last, after the controller and all of its sub-controllers exist.
            RegisterKeyboardController(OrderEditController);
        }

        public override void Exit(IScreenState screenState)
        {
            // When Builder is null, or the order is closed, printing, the discount reset and the
            // reserve save are all skipped. The order selection is still cleared either way.
            var order = orderEdit.Order.Builder;
            if(order != null && order.Status != OrderStatus.Closed)
            {
                // Печать по выходу с экрана. screenState == null в случае выхода из приложения.

                // Платежный экран возвращается в отдельном диалоге на текущем открытом экране
                // Печатать/сохранить внешние заказы надо в обработчике события о закрытии экрана оплаты, чтобы не происходили множественные вызовы сохранения/печати по каждой изменённой позиции
                if (!(screenState is PaymentScreenState))
                {
                    // The two suspensions are nested using blocks, so both are disposed in reverse
                    // order even if printing throws.
                    using (OrderEditController.SuspendUpdatesByTimer())
                    {
                        using (OrderEditController.SuspendExternalOrderEdit())
                        {
                            var controller = ViewState.ControllerFactory.GetOrderOperations();
                            // The second argument tells the exit print whether the next screen is
                            // a ReserveEditState.
                            controller.ServicePrintOnOrderExit(order, screenState is ReserveEditState, LockedObjectsToken);
                            ViewState.Services.Orders.PrintDelayedItems(order, LockedObjectsToken);
                        }
                    }
                }

                // Discounts and price categories are kept when leaving for reserve editing or
                // payment, and for delivery or banquet orders. For example, leaving a hall order
                // for the order list calls the reset, while leaving it for payment does not.
                if (!(screenState is ReserveEditState || screenState is PaymentScreenState) &&
                    !order.IsDeliveryOrBanquetOrder())
                {
                    // сброс всех примененных скидок и ценовых категорий, если требуется
                    ViewState.ControllerFactory.GetOrderOperations().ResetAllCustomersDiscountsAndPriceCategoriesIfRequired(order, orderEdit.Order.IsReserveOrder, LockedObjectsToken);
                }

                // Runs for every non-closed order, whatever the next screen is, payment included.
                ViewState.ControllerFactory.GetOrderOperations().SaveLinkedReserveIfNeeded(orderEdit.Order, LockedObjectsToken);
            }

            // снимаем выделение с заказа в списке заказов
            ViewState.ModelFactory.AllOrders.SelectedOrderInfo = null;

            base.Exit(screenState);
        }

        public override void NotifyScreenChanged()
        {
            // Reloads the order by id as ICommonOrderEntity each time the notification is sent.
            ViewState.Services.ApiExtensions.Notifications.NotifyOnOrderEditScreenChanged(ViewState.Services.FrontEntities.Get<ICommonOrderEntity>(orderId));
        }

        public override void AfterEnter()
        {
            base.AfterEnter();
            // The flag is cleared before the call, so a later AfterEnter on this same state does
            // not start cancellation again.
            if (fastCancel)
            {
                fastCancel = false;
                OrderEditController.FastCancelOpenedOrder(orderCancelInfo);
            }
        }
    }
}
