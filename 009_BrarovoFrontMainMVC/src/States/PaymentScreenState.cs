/*
 * Runs the payment screen for one or more orders. Before entry, BeforeEnterOverride opens the
 * license and cafe-session connections and locks every affected order, expanding delivery orders
 * to their split orders. It then adds automatic payments and runs the navigating-to-payment
 * extensions, which may replace the cached orders held in ordersPaymentInfo. Enter builds the
 * model, controller and view from that refreshed data, so it depends on lockingEntities and
 * initialChequeAdditionalInfo having been set first. AfterEnter then warns about missing payment
 * types and can resume a payment that failed on the cash register. The first order in
 * ordersPaymentInfo drives the cash register, selection and notifications throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Api;
using Brarovo.CashServer.Services.Cards;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Data.LockInfo;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Common.Ui.MvcFramework;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment;

using ICommonOrder = Brarovo.CashServer.Services.Data.Orders.ICommonOrder;

using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SplashScreen;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Framework.IoC;
using Brarovo.Framework.MvcFramework;
using Brarovo.Front.Common;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class PaymentScreenState : ScreenState
    {
        private readonly OrdersPaymentInfo ordersPaymentInfo;
        private readonly decimal initialSum;
        private readonly IPaymentType initialPaymentType;

        private readonly DeliveryAdditionalPaymentData deliveryAdditionalPaymentData;
        /// <summary>
        /// Not readonly because CallNavigatingToPaymentScreenExtensions stores the cheque info an
        /// extension wrote into its context, and Enter copies it onto the model's order builder.
        /// </summary>
        private ChequeAdditionalInfo initialChequeAdditionalInfo;
        private readonly OrganizationDetailsInfo organizationDetailsInfo;

        private readonly IReadOnlyDictionary<Guid, OrganizationDetailsInfo> detailedOrganizationDetailsInfo;
        
        private IPaymentScreenModel model;
        private IPaymentScreenController controller;
        /// <summary>
        /// Filled in BeforeEnterOverride with the distinct locked entities, then handed to the
        /// payment controller in Enter.
        /// </summary>
        private IReadOnlyCollection<ILockable> lockingEntities;

        public PaymentScreenState(OrdersPaymentInfo ordersPaymentInfo, decimal initialSum,
                                  IPaymentType initialPaymentType, ILockedObjectsToken token, DeliveryAdditionalPaymentData deliveryAdditionalPaymentData,
                                  OrganizationDetailsInfo organizationDetailsInfo, IReadOnlyDictionary<Guid, OrganizationDetailsInfo> detailedOrganizationDetailsInfo)
            : base(token)
        {
            // Only ordersPaymentInfo and token are checked; the payment type, delivery data and
            // organization details are stored as given, including null.
            if (ordersPaymentInfo == null)
            {
                throw new ArgumentNullException("ordersPaymentInfo");
            }

            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            this.ordersPaymentInfo = ordersPaymentInfo;
            this.initialSum = initialSum;
            this.initialPaymentType = initialPaymentType;
            this.deliveryAdditionalPaymentData = deliveryAdditionalPaymentData;
            this.organizationDetailsInfo = organizationDetailsInfo;
            this.detailedOrganizationDetailsInfo = detailedOrganizationDetailsInfo;
        }

        /// <summary>
        /// Each failed check returns false so the screen is not entered. Every connection or lock
        /// acquired before a later check fails has already been registered with AddDisposable or
        /// AddLockHolder.
        /// </summary>
        protected override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            var licenseConnection = ViewState.ViewManager.TryGetLicenseConnection(true, GetLicenseModuleIds(ordersPaymentInfo.Orders).ToArray());
            if (licenseConnection == null)
            {
                return false;
            }
            AddDisposable(licenseConnection);

            IUser user = ViewState.ModelFactory.ActiveSession.CurrentUser;
            if (!ViewState.Services.CafeSessions.IsAllCafeSessionsOpen || !ViewState.Services.Users.HasPersonalSession(user))
            {
                return false;
            }

            // The cafe session is opened for the cash register assigned to the first order's
            // split.
            var cashRegister = ordersPaymentInfo.GetOrderSplitInfoFor(ordersPaymentInfo.Orders[0].Id).CashRegister;
            var cafeSessionConnection = ViewState.Services.CafeSessions.TryUseCafeSession(cashRegister);

            if (cafeSessionConnection == null)
            {
                ViewState.MessageBox.ShowError(AdditionalOperationsLocalResources.CafeSessionIsClosed);
                return false;
            }
            AddDisposable(cafeSessionConnection);

            // A delivery order is replaced by all of its split delivery orders, so sibling splits
            // are locked too. Distinct drops entities that appear through more than one order.
            lockingEntities = ordersPaymentInfo.Orders.SelectMany(order => order is IDeliveryOrderEntity
                                                                                ? ViewState.Services.Deliveries.GetSplitDeliveryOrders((IDeliveryOrderEntity)order)
                                                                                : order.AsSequence()).Distinct().ToList();
            AddLockHolder(lockingEntities.GetLock(LockedObjectsToken));

            LockedObjectsToken.VerifyLock(lockingEntities);

            // The lock is verified before the status check so that the statuses read here cannot
            // change underneath this state.
            if (ordersPaymentInfo.Orders.Any(order => !order.Status.IsOpenStatus()))
            {
                return false;
            }

            // AddAutomaticPayments returns a nullable bool. With null, the order is untouched and
            // no warning is given. With true, the order is saved and replaced. With false, the
            // order is still saved and replaced, but addedLessPaymentsThanExpected is set and
            // entry is refused after the loop.
            bool addedLessPaymentsThanExpected = false;
            // ToList takes a snapshot because ReplaceOrder changes ordersPaymentInfo.Orders during
            // the loop.
            foreach (var order in ordersPaymentInfo.Orders.ToList())
            {
                var orderBuilder = order.CreateBuilder();
                var added = orderBuilder.AddAutomaticPayments();
                addedLessPaymentsThanExpected |= !(added ?? true);
                if (added.HasValue)
                {
                    var newOrder = orderBuilder.ToBaseOrder();
                    newOrder.Save(LockedObjectsToken);
                    ordersPaymentInfo.ReplaceOrder(order, newOrder);
                }
            }
            if (addedLessPaymentsThanExpected)
            {
                ViewState.MessageBox.ShowWarning(PaymentPageLocalResources.UnableToAddAutomaticPayment);
                return false;
            }
            if (!CallNavigatingToPaymentScreenExtensions())
            {
                return false;
            }
            // A null result means no extra connection was opened, so there is nothing to dispose.
            IDisposable braratroCard5LicenseConnection = ViewState.Services.BraratroCard51.CheckLicenseConnectionOrGetNew();
            if (braratroCard5LicenseConnection != null)
            {
                AddDisposable(braratroCard5LicenseConnection);
            }
            return true;
        }

        /// <summary>
        /// Возвращает лицензии для открытия на экране оплаты
        /// </summary>
        private static IEnumerable<int> GetLicenseModuleIds(IReadOnlyCollection<IBaseOrderEntity> orders)
        {
            // Yields the module ids to license: 101 only when some common order is a table-service
            // order, 400 only when any delivery order is present, and 100 always. A single
            // table-service order gives 101 and 100.
            if (orders.OfType<ICommonOrder>().Any(o => o.IsTableServiceOrder()))
            {
                yield return 101;
            }
            if (orders.OfType<IDeliveryOrder>().Any())
            {
                yield return 400;
            }
            yield return 100;
        }

        /// <summary>
        /// Returns false only when the extension notification run under the progress bar reports
        /// failure.
        /// </summary>
        private bool CallNavigatingToPaymentScreenExtensions()
        {
            var currentOrder = ordersPaymentInfo.Orders[0];
            ViewState.Services.PaymentActions.OnNavigatingToPaymentScreen(currentOrder.Id, LockedObjectsToken);
            var updatedOrder = ViewState.Services.FrontEntities.Get<IBaseOrderEntity>(currentOrder.Id);
            // The fast path applies when OnNavigatingToPaymentScreen left the first order as the
            // same instance and no extension handlers exist. In that case the other orders are not
            // refreshed.
            if (ReferenceEquals(currentOrder, updatedOrder) &&
                !ViewState.Services.ApiExtensions.Notifications.HasNavigatingToPaymentScreenHandlers)
            {
                return true;
            }
            currentOrder = updatedOrder;
            using (var messages = new Subject<string>())
            {
                // The context starts with the cheque info kept from an earlier pass, so a value
                // set by an extension carries over when moving on to another order.
                var context = new PaymentScreenContext(
                    ordersPaymentInfo.GetOrderSplitInfoFor(currentOrder.Id).CashRegister)
                    {ChequeAdditionalInfo = initialChequeAdditionalInfo};
                var pointOfSale = ViewState.Services.CashRegister.GetPointOfSaleByCashRegister(context.CashRegister);
                if (!ViewState.ViewManager.ExecuteWithProgressBar(() =>
                    ViewState.Services.ApiExtensions.Notifications.TryTriggerNavigatingToPaymentScreenExtension(
                        new NavigatingToPaymentScreenNotification(currentOrder.ToWritable(), pointOfSale.ToWritable(),
                            context)), CommonUILocalResources.PleaseWait, messages))
                {
                    return false;
                }
                initialChequeAdditionalInfo = context.ChequeAdditionalInfo;//чтоб фдуля сохранилась,если ко встрому заказу переходим
            }

            // Matches freshly loaded orders to cached ones by id and replaces every cached
            // instance that differs by reference. Ids that TryGetByIds does not return drop out of
            // the inner join and keep their cached order.
            foreach (var order in ViewState.Services.FrontEntities
                .TryGetByIds<IBaseOrderEntity>(
                    ordersPaymentInfo.Orders.Select(order => order.Id).ToList())
                .Join(ordersPaymentInfo.Orders, latestOrder => latestOrder.Id, cachedOrder => cachedOrder.Id,
                    (latestOrder, cachedOrder) => new {Latest = latestOrder, Cached = cachedOrder})
                .Where(order => order.Latest != order.Cached))
            {
                ordersPaymentInfo.ReplaceOrder(order.Cached, order.Latest);
            }
            return true;
        }

        private void CheckOrderItemsOpenPrice()
        {
            if (!model.ItemsWithOpenPriceConflict.Any()) return;
            // Only conflicts of type OrderEntryInfo contribute names; other entries are counted
            // but not listed.
            string itemNames = string.Join(", ", model.ItemsWithOpenPriceConflict.OfType<OrderEntryInfo>().Select(item => item.Name).Distinct());
            // The singular or plural message is chosen by the raw conflict count, not the
            // distinct-name count. Two conflicts for the same item therefore use the plural text
            // with one name.
            string message = string.Format((model.ItemsWithOpenPriceConflict.Count() == 1 ? PaymentPageLocalResources.OrderItemOpenPricePurchaseConflict : PaymentPageLocalResources.OrderItemsOpenPricePurchaseConflict), itemNames);
            ViewState.MessageBox.ShowOk(message, CommonUILocalResources.Attention);
        }

        public override void Enter()
        {
            ViewState.ModelFactory.AllOrders.SelectedOrderInfo = ViewState.ModelFactory.AllOrders.TryGetOpenedOrderInfoById(ordersPaymentInfo.Orders[0].Id);

            // The money input is bounded from zero up to the literal maximum, with a zero initial
            // value and rounding turned off.
            var moneyValueInputModel = AddDisposable(ViewState.ModelFactory.GetMoneyValueInput(9999999999999999999m, decimal.Zero, decimal.Zero, isRoundingDisabled: true));
            model = AddDisposable(ViewState.ModelFactory.GetPaymentScreen(ordersPaymentInfo, moneyValueInputModel, deliveryAdditionalPaymentData, organizationDetailsInfo, detailedOrganizationDetailsInfo));
            if (initialChequeAdditionalInfo != null)
            {
                model.OrderBuilder.ChequeAdditionalInfo = initialChequeAdditionalInfo;
            }

            // The logout timer stays suspended while the handle is held and is released through
            // this state's disposables.
            AddDisposable(MainControllerInstance.Instance.SuspendLogoutTimer());

            controller = AddDisposable(ViewState.ControllerFactory.GetPayment(model, initialPaymentType, initialSum, lockingEntities, InputEvents, LockedObjectsToken));

            var view = ViewState.ViewFactory.GetView<Front.Views.PaymentScreenView>(model);
            // The view receives a delegate rather than a list, so available payments are computed
            // from the model's current order and currency rates whenever the view asks.
            view.Initialize(() => ViewState.Services.Payment.GetAvailablePayments(model.Order, model.CurrencyRates));
            // Uninitialize is run when the state's disposables are disposed.
            AddDisposable(Disposable.Create(() => view.Uninitialize()));

            View = view;
        }

        public override void AfterEnter()
        {
            base.AfterEnter();

            var order = ordersPaymentInfo.Orders[0];
            var cashRegister = ordersPaymentInfo.GetOrderSplitInfoFor(order.Id).CashRegister;
            if (ViewState.Services.ServerEntities.GetAllNotDeleted<IPaymentType>().Count == 0)
            {
                ViewState.MessageBox.ShowError(PaymentPageLocalResources.PaymentTypesNotConfigured);
                if (controller.CanNavigateFrom())
                {
                    ViewState.ViewManager.NavigateBack();
                }
            }
            controller.NotifyPaymentScreenUpdated();
            this.CheckOrderItemsOpenPrice();

            // Guid.Empty means no failed prepay is recorded. A failure on a different cash
            // register is only logged and does not stop the flow.
            if (order.CashRegisterIdPrepayFailed != Guid.Empty && order.CashRegisterIdPrepayFailed != cashRegister.Id)
            {
                Log.WarnFormat("Problem order number {0}, id {1} prepay failed on other CR id {2}.", order.Number, order.Id, cashRegister.Id);
            }

            // The remaining steps resume an interrupted payment. They run only when the order
            // reports that payment must continue after a cash-register failure.
            if (!order.NeedToContinuePaymentAfterFailOnCashRegister())
            {
                return;
            }

            // Auto-payment is resumed only on the same cash register where it failed. Guid.Empty
            // counts as a match.
            if (order.CashRegisterIdPaymentFailed != Guid.Empty && order.CashRegisterIdPaymentFailed != cashRegister.Id)
            {
                Log.WarnFormat("Problem order number {0}, id {1} payment failed on other CR id {2}.", order.Number, order.Id, cashRegister.Id);
                return;
            }

            if (!model.IsPaymentEnabled)
            {
                Log.WarnFormat("Problem order number {0}, id {1} autopayment not abled.", order.Number, order.Id);
                return;
            }

            // A payment is started only if the user confirms; cancelling just logs the refusal.
            if (ViewState.MessageBox.ShowOkCancel(string.Format(PaymentPageLocalResources.PaymentFailedDuringShutdownFormat, order.Number), CommonUILocalResources.Warning))
            {
                Log.WarnFormat("Autopayment problem order number {0}, id {1} started.", order.Number, order.Id);
                controller.ButtonPayClick();
            }
            else
            {
                Log.WarnFormat("Autopayment problem order number {0}, id {1} denied.", order.Number, order.Id);
            }
        }

        public override void NotifyScreenChanged()
        {
            var order = ordersPaymentInfo.Orders[0];
            // Forwards the first order and the model's current split mode, so Enter must have
            // created the model.
            ViewState.Services.ApiExtensions.Notifications.NotifyOnOrderPayScreenChanged(order, model.PaymentSplitMode);
        }
    }
}
