/*
 * Shared helpers for NUnit tests of fiscal and non-fiscal cheques. They find tables by restaurant
 * section, create orders, deliveries, clients and discount cards through PluginContext.Operations,
 * and assert what the sample cash register received. Most creators stage changes in an
 * IEditSession, commit them with one SubmitChanges, then use result.Get to turn the new-object
 * stub into the stored object. Orders are re-read with GetOrderById (UpdateOrder) after each
 * change a later step depends on. CleanOpenedOrders is the teardown path: it cancels reserves,
 * then deliveries, then deletes or closes cafe orders, logging failures so one stuck order does
 * not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using NUnit.Framework;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Brd;
using Brarovo.Front.Api.Data.Device.Tasks;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Organization.Sections;
using Brarovo.Front.Api.Tests.Framework;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.Editors.Stubs;
using Brarovo.Front.Api.Extensions;
using Brarovo.Front.Api.Tests.Framework.Common;
using Brarovo.Front.Api.Tests.Framework.Extensions;

namespace Brarovo.Front.Api.FiscalPrecheque
{
    /// <summary>
    /// Holds no state of its own: every member reaches the terminal through the static
    /// PluginContext.Operations.
    /// </summary>
    public static class CommonMethods
    {
        /// <summary>
        /// Closes the session with the given credentials only when IsAllCafeSessionsOpen reports
        /// true; otherwise it makes no call.
        /// </summary>
        public static void CheckIsCafeSessionOpenedAndCloseIt(ICredentials closeCafeSessionCredentials)
        {
            if (PluginContext.Operations.IsAllCafeSessionsOpen())
            {
                PluginContext.Operations.CloseCafeSession(closeCafeSessionCredentials);
            }
        }

        /// <summary>
        /// Mirror of the method above: opens a session when IsAllCafeSessionsOpen is false and
        /// makes no call when it is true. CleanOpenedOrders calls it before any cleanup step.
        /// </summary>
        public static void CheckIsCafeSessionClosedAndOpenIt(ICredentials closeCafeSessionCredentials)
        {
            if (!PluginContext.Operations.IsAllCafeSessionsOpen())
            {
                PluginContext.Operations.OpenCafeSession(closeCafeSessionCredentials);
            }
        }

        /// <summary>
        /// Sections of the terminal group this terminal belongs to; every table helper below starts
        /// from this list and reads each section's tables with GetRestaurantSectionTables.
        /// </summary>
        public static IReadOnlyList<IRestaurantSection> GetRestaurantSections()
            => PluginContext.Operations.GetTerminalsGroupRestaurantSections(PluginContext.Operations.GetHostTerminalsGroup());

        /// <summary>
        /// Candidates are the tables of every section whose name is neither "Зал" nor "Веранда";
        /// the optional filter narrows them further before GetRandom picks one.
        /// </summary>
        public static ITable GetTableWhichIsNotInTheRoomOrVerandahSection(Func<ITable, bool> tableFilter = null)
        {
            var tablesToSearch = GetRestaurantSections()
                .Where(section => section.Name != "Зал" && section.Name != "Веранда")
                .SelectMany(section => PluginContext.Operations.GetRestaurantSectionTables(section));

            // A null filter keeps all candidates. The Where is chained only when a filter is
            // given, and nothing is enumerated until GetRandom runs.
            if (tableFilter != null)
            {
                tablesToSearch = tablesToSearch.Where(tableFilter);
            }

            return tablesToSearch.GetRandom();
        }

        /// <summary>
        /// Matches the section name exactly; if several sections share the name, their tables are
        /// pooled before one is picked.
        /// </summary>
        public static ITable GetRandomTableFromSection(string section)
            => GetRestaurantSections()
                .Where(s => s.Name == section)
                .SelectMany(s => PluginContext.Operations.GetRestaurantSectionTables(s))
                .GetRandom();

        /// <summary>
        /// Same as GetRandomTableFromSection with the fixed name "Бар"; CreateOrderInBarSection and
        /// the other bar helpers place their orders here.
        /// </summary>
        public static ITable GetRandomTableFromBarSection()
            => GetRestaurantSections()
                .Where(section => section.Name == "Бар")
                .SelectMany(section => PluginContext.Operations.GetRestaurantSectionTables(section))
                .GetRandom();

        /// <summary>
        /// Same pattern for the section named "Зал", used by CreateOrderInHallSection.
        /// </summary>
        public static ITable GetRandomTableFromHallSection()
            => GetRestaurantSections()
                .Where(section => section.Name == "Зал")
                .SelectMany(section => PluginContext.Operations.GetRestaurantSectionTables(section))
                .GetRandom();

        /// <summary>
        /// Searches the tables of all sections; Single throws InvalidOperationException when no
        /// table, or more than one table, has this number.
        /// </summary>
        public static ITable GetTableByNumber(int tableNumber) =>
            GetRestaurantSections()
                .SelectMany(section => PluginContext.Operations.GetRestaurantSectionTables(section))
                .Single(t => t.Number == tableNumber);

        /// <summary>
        /// Takes tables from the section named "Веранда". The flags are checked in order and the
        /// first true one decides the shape, so fromDifferentSections overrides appendNullTable and
        /// duplicateLastTable.
        /// </summary>
        public static List<ITable> GetMultipleTables(int tablesCount,
                                                     bool fromDifferentSections = false,
                                                     bool appendNullTable = false,
                                                     bool duplicateLastTable = false)
        {
            List<ITable> tables = GetRestaurantSections()
                .Where(section => section.Name == "Веранда")
                .SelectMany(section => PluginContext.Operations.GetRestaurantSectionTables(section))
                .ToList();

            if (fromDifferentSections)
            {
                // Take runs before OrderBy, so the first tablesCount - 1 tables in the section's
                // own order are chosen and only then sorted by number. For tablesCount 3 this
                // keeps two veranda tables; a tablesCount of 0 or 1 keeps none, since Take with a
                // count of zero or less yields an empty sequence.
                var result = tables.Take(tablesCount - 1).OrderBy(table => table.Number).ToList();
                var otherTables = GetRestaurantSections()
                    .Where(section => section.Name == "Зал")
                    .SelectMany(section => PluginContext.Operations.GetRestaurantSectionTables(section));
                
                // One table from "Зал" is appended after the sorted ones, so the list reaches
                // tablesCount entries only when the veranda has at least tablesCount - 1 tables
                // and "Зал" has at least one.
                result.AddRange(otherTables.Take(1));
                return result;
            }

            if (appendNullTable)
            {
                tables = tables.Take(tablesCount).OrderBy(table => table.Number).ToList();
                // The result has tablesCount + 1 entries with null last, e.g. tables 3, 5 and null
                // for a count of 2.
                tables.Add(null);
                return tables;
            }

            if (duplicateLastTable)
            {
                tables = tables.Take(tablesCount).OrderBy(table => table.Number).ToList();
                // Last is read after sorting, so the highest-numbered table appears twice, e.g. 3,
                // 5, 5 for a count of 2; Last throws if no tables were taken, as with tablesCount
                // 0.
                tables.Add(tables.Last());
                return tables;
            }

            // Default shape: up to tablesCount veranda tables sorted by number, fewer if the
            // section has fewer.
            return tables.Take(tablesCount).OrderBy(table => table.Number).ToList();
        }

        /// <summary>
        /// Reverses a fiscalized order: cancels its bill, deletes its printed items without
        /// write-off, deletes the order and returns it re-read after the deletion.
        /// </summary>
        public static IOrder DeleteFiscalizedOrder(Guid orderId, ICredentials credentials)
        {
            var order = PluginContext.Operations.GetOrderById(orderId);
            // Items are captured before CancelBill, so the list passed to DeletePrintedOrderItems
            // is the one the order had when it was first loaded.
            var orderItems = order.Items;

            PluginContext.Operations.CancelBill(
                order,
                credentials);

            // Re-read so DeletePrintedOrderItems and DeleteOrder receive the order as it stands
            // after the bill was cancelled.
            UpdateOrder(ref order);

            // The removal type comes from TestConstants.WithoutWritingOffTypeId and is wrapped in
            // WriteoffOptions.WithoutWriteoff, so the deleted items are not written off.
            PluginContext.Operations.DeletePrintedOrderItems(
                reason: "Guest refused.",
                WriteoffOptions.WithoutWriteoff(PluginContext.Operations.GetRemovalTypeById(TestConstants.WithoutWritingOffTypeId)),
                order,
                orderItems,
                credentials);

            PluginContext.Operations.DeleteOrder(
                order,
                credentials);

            // The returned object is the state after deletion, so callers can assert on it
            // directly.
            UpdateOrder(ref order);

            return order;
        }

        /// <summary>
        /// Закрывает ВСЕ незакрытые заказы (не только созданные в тесте).
        /// Для заказов с распечатанными блюдами пробует списать позиции;
        /// если у пользователя нет права на списание — отменяет с записью в убыток.
        /// </summary>
        public static void CleanOpenedOrders()
        {
            // Everything runs inside one catch-all: a failure not handled deeper, such as a failed
            // PIN login, is printed with the [Cleanup ERROR] prefix and cleanup stops without
            // failing the test.
            try
            {
                // With no plugin context there is nothing to clean, so it returns before touching
                // the terminal.
                if (PluginContext.Operations == null)
                {
                    return;
                }

                // Authenticates with a fixed PIN; these credentials are used for every cancel,
                // delete and pay call in the cleanup.
                var adminCredentials = PluginContext.Operations.AuthenticateByPin("777");
                CheckIsCafeSessionClosedAndOpenIt(adminCredentials);

                // The four lookups are done once and passed down: both removal types for deleting
                // printed items, the first delivery cancel cause for CancelNewDelivery, and the
                // cash payment type for the temporary payment in TryCloseOrderWithPayments. First
                // throws if no cancel cause exists, which ends cleanup through the outer catch.
                var removalType = PluginContext.Operations.GetRemovalTypeById(TestConstants.WithoutWritingOffTypeId);
                var writeoffRemovalType = PluginContext.Operations.GetRemovalTypeById(TestConstants.WithWritingOffTypeId);
                var cancelCause = PluginContext.Operations.GetDeliveryCancelCauses().First();
                var cashPaymentType = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);

                // 1. Отменить все незавершённые резервы
                CleanReserves(adminCredentials);

                // 2. Отменить все незакрытые доставки
                CleanDeliveries(adminCredentials, removalType, cancelCause);

                // 3. Закрыть заказы в кафе
                CleanOrders(adminCredentials, removalType, writeoffRemovalType, cashPaymentType);
            }
            catch (Exception e)
            {
                Console.WriteLine($"[Cleanup ERROR] {e.Message}");
            }
        }

        private static void CleanReserves(ICredentials adminCredentials)
        {
            // A reserve counts as open when its status is NotConfirmed or Confirmed; each one is
            // cancelled by operator, and a failure on one is logged while the loop goes on.
            var openReserveStatuses = new[] { ReserveStatus.NotConfirmed, ReserveStatus.Confirmed };
            foreach (var reserve in PluginContext.Operations.GetReserves().Where(r => openReserveStatuses.Contains(r.Status)))
            {
                try
                {
                    PluginContext.Operations.CancelReserve(reserve, ReserveCancelReason.ByOperator, adminCredentials);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"[Cleanup] Failed to cancel reserve {reserve.Id}: {ex.Message}");
                }
            }
        }

        private static void CleanDeliveries(ICredentials adminCredentials, IRemovalType removalType, IDeliveryCancelCause cancelCause)
        {
            // A delivery counts as open unless its DeliveryStatus is Closed or Canceled.
            var closedDeliveryStatuses = new[] { DeliveryStatus.Closed, DeliveryStatus.Canceled };
            var openDeliveries = PluginContext.Operations.GetDeliveryOrders(false)
                .Where(d => !closedDeliveryStatuses.Contains(d.DeliveryStatus));

            foreach (var delivery in openDeliveries)
            {
                try
                {
                    // Сначала удаляем распечатанные позиции (accounting/kitchen)
                    var deliveryOrder = PluginContext.Operations.GetDeliveryOrderById(delivery.Id);
                    // Printed items are the cooking items that have a PrintTime, cast to
                    // IOrderRootItem to match the DeletePrintedOrderItems signature.
                    var printedItems = deliveryOrder.Items.OfType<IOrderCookingItem>().Where(i => i.PrintTime.HasValue).Cast<IOrderRootItem>().ToList().AsReadOnly();
                    // Only deliveries with printed items go through an edit session; the rest are
                    // cancelled straight away.
                    if (printedItems.Count > 0)
                    {
                        try
                        {
                            var editSession = PluginContext.Operations.CreateEditSession();
                            editSession.DeletePrintedOrderItems(
                                reason: "[Cleanup]",
                                WriteoffOptions.WithoutWriteoff(removalType),
                                deliveryOrder,
                                printedItems);
                            PluginContext.Operations.SubmitChanges(editSession, adminCredentials);
                        }
                        catch (Exception) { }
                        // Re-read whether or not the deletion succeeded, so CancelNewDelivery gets
                        // the current item list; a failed deletion is swallowed by the empty catch
                        // above.
                        deliveryOrder = PluginContext.Operations.GetDeliveryOrderById(delivery.Id);
                    }

                    // Each delivery is cancelled with the shared cancel cause, null as the third
                    // argument and the admin credentials; a failure is logged with the delivery
                    // id.
                    PluginContext.Operations.CancelNewDelivery(deliveryOrder, cancelCause, null, adminCredentials);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"[Cleanup] Failed to cancel delivery {delivery.Id}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Handles open cafe orders that carry a prepay, before the general pass in CleanOrders.
        /// Delivery service types are skipped because CleanDeliveries deals with them; an order
        /// with no OrderType passes the filter, since the null-conditional yields null, which
        /// differs from both values.
        /// </summary>
        private static void TryPayOrdersWithFullPrepay(ICredentials adminCredentials)
        {
            var orderStatusesToClose = new[] { OrderStatus.Closed, OrderStatus.Deleted };
            var orders = PluginContext.Operations.GetOrders(includeClosed: false, includeDeleted: false)
                .Where(o => !orderStatusesToClose.Contains(o.Status)
                            && o.OrderType?.OrderServiceType != OrderServiceTypes.DeliveryByClient
                            && o.OrderType?.OrderServiceType != OrderServiceTypes.DeliveryByCourier);

            foreach (var orderStub in orders)
            {
                try
                {
                    var order = PluginContext.Operations.GetOrderById(orderStub.Id);
                    // Orders without any prepay are left for CleanOrders.
                    if (!order.Payments.Any(p => p.IsPrepay)) continue;

                    // Случай 1: предоплата достаточна для закрытия (processedSum >= resultSum)
                    if (order.ResultSum > 0 && order.ProcessedPaymentsSum >= order.ResultSum)
                    {
                        try
                        {
                            // Example: ResultSum 500 with ProcessedPaymentsSum 500 is paid here
                            // without adding a payment. ResultSum 500 with 300 processed matches
                            // neither branch and is left for CleanOrders.
                            PluginContext.Operations.PayOrder(order, false, adminCredentials);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"[Cleanup] TryPayOrdersWithFullPrepay PayOrder failed for order {order.Id}: {ex.Message}");
                        }
                    }
                    // Случай 2: resultSum=0 (все позиции с нулевой суммой) — предоплата осталась без оплат.
                    // Решение: снять предоплату, удалить её как платёж, затем удалить заказ.
                    else if (order.ResultSum == 0)
                    {
                        // ToList copies the prepays first, because order is replaced inside the
                        // loop while its payments are being removed.
                        foreach (var prepay in order.Payments.Where(p => p.IsPrepay).ToList())
                        {
                            try
                            {
                                // Each prepay is unprocessed before it is deleted, and the order
                                // is re-read after each call so the next call sees the changed
                                // payment state.
                                PluginContext.Operations.UnprocessPayment(order, prepay, adminCredentials);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine($"[Cleanup] TryPayOrdersWithFullPrepay UnprocessPayment failed for order {order.Id}: {ex.Message}");
                            }
                            order = PluginContext.Operations.GetOrderById(order.Id);

                            try
                            {
                                PluginContext.Operations.DeleteExternalPaymentItem(prepay, order, adminCredentials);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine($"[Cleanup] TryPayOrdersWithFullPrepay DeleteExternalPaymentItem failed for order {order.Id}: {ex.Message}");
                            }
                            order = PluginContext.Operations.GetOrderById(order.Id);
                        }

                        try
                        {
                            // Deletion is tried even if the prepay steps failed; its own failure
                            // is logged too.
                            PluginContext.Operations.DeleteOrderAndHideItemsFromOlap(order, adminCredentials);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"[Cleanup] TryPayOrdersWithFullPrepay DeleteOrder failed for order {order.Id}: {ex.Message}");
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Main pass over open cafe orders. Each order is re-read, its printed items removed, then
        /// it is deleted and hidden from OLAP; any exception on that path sends the order to
        /// TryCloseOrderWithPayments by its stub id.
        /// </summary>
        private static void CleanOrders(ICredentials adminCredentials, IRemovalType removalType, IRemovalType writeoffRemovalType, IPaymentType cashPaymentType)
        {
            // Попытка закрыть заказы с предоплатой и нулевым остатком до основной чистки
            TryPayOrdersWithFullPrepay(adminCredentials);

            var orderStatusesToClose = new[] { OrderStatus.Closed, OrderStatus.Deleted };
            // GetOrders runs only after TryPayOrdersWithFullPrepay has finished, so the statuses
            // filtered here reflect what that pass did.
            var orders = PluginContext.Operations.GetOrders(includeClosed: false, includeDeleted: false)
                .Where(o => !orderStatusesToClose.Contains(o.Status)
                            && o.OrderType?.OrderServiceType != OrderServiceTypes.DeliveryByClient
                            && o.OrderType?.OrderServiceType != OrderServiceTypes.DeliveryByCourier);

            foreach (var orderStub in orders)
            {
                try
                {
                    var order = PluginContext.Operations.GetOrderById(orderStub.Id);

                    // Списываем позиции, распечатанные на кухне/заказчиков
                    var printedItems = order.Items.OfType<IOrderCookingItem>().Where(i => i.PrintTime.HasValue).Cast<IOrderRootItem>().ToList().AsReadOnly();
                    if (printedItems.Count > 0)
                    {
                        // Сначала пытаемся без списания
                        try
                        {
                            // Each attempt builds its own edit session, so a session whose submit
                            // threw is never reused for the write-off retry.
                            var editSession = PluginContext.Operations.CreateEditSession();
                            editSession.DeletePrintedOrderItems(
                                reason: "[Cleanup]",
                                WriteoffOptions.WithoutWriteoff(removalType),
                                order,
                                printedItems);
                            PluginContext.Operations.SubmitChanges(editSession, adminCredentials);
                        }
                        catch (Exception)
                        {
                            // Нет права на удаление без списания — пробуем со списанием в убыток
                            try
                            {
                                var editSession = PluginContext.Operations.CreateEditSession();
                                editSession.DeletePrintedOrderItems(
                                    reason: "[Cleanup]",
                                    WriteoffOptions.WriteoffToCafe(writeoffRemovalType),
                                    order,
                                    printedItems);
                                PluginContext.Operations.SubmitChanges(editSession, adminCredentials);
                            }
                            catch (Exception) { }
                        }

                        // Re-read so the delete below sees the order after item removal; this
                        // happens even when both attempts failed, since the inner catch swallows
                        // the second failure.
                        order = PluginContext.Operations.GetOrderById(orderStub.Id);
                    }

                    // An exception here or earlier in this try, including one from GetOrderById,
                    // reaches the fallback with only the stub id.
                    PluginContext.Operations.DeleteOrderAndHideItemsFromOlap(order, adminCredentials);
                }
                catch (Exception)
                {
                    // Fallback: закрываем через PayOrder или список-платёж-удаление
                    TryCloseOrderWithPayments(orderStub.Id, adminCredentials, cashPaymentType);
                }
            }
        }

        /// <summary>
        /// Fallback for orders that could not be deleted directly. It removes ordinary payments,
        /// then deletes the order or, if deletion throws, adds a processed cash payment and pays
        /// the order; orders with prepays first have each prepay unprocessed and deleted. An
        /// exception escaping the inner steps, such as one from AddExternalPaymentItem or PayOrder,
        /// is logged with the order id.
        /// </summary>
        private static void TryCloseOrderWithPayments(Guid orderId, ICredentials adminCredentials, IPaymentType cashPaymentType)
        {
            try
            {
                var order = PluginContext.Operations.GetOrderById(orderId);

                // Шаг 1: удалить обычные платежи (бронируют суммы до закрытия)
                foreach (var payment in order.Payments.Where(p => !p.IsPrepay).ToList())
                {
                    try
                    {
                        // Each deletion uses the order read before the loop; failures are ignored
                        // so the remaining payments are still attempted.
                        PluginContext.Operations.DeleteExternalPaymentItem(payment, order, adminCredentials);
                    }
                    catch (Exception) { }
                }

                // Re-read after the deletions so the prepay check and the delete see the payments
                // that are left.
                order = PluginContext.Operations.GetOrderById(orderId);

                // Шаг 2: если предоплат нет — удаляем заказ, при неудаче закрываем через временный платёж
                if (!order.Payments.Any(p => p.IsPrepay))
                {
                    try
                    {
                        // Заказ пока без обычных платежей — удаляем
                        PluginContext.Operations.DeleteOrderAndHideItemsFromOlap(order, adminCredentials);
                    }
                    catch (Exception)
                    {
                        // Удалить не удалось → временный платёж → PayOrder
                        var freshOrder = PluginContext.Operations.GetOrderById(orderId);

                        // A payment is added only when something is left to cover, and here it is
                        // for the whole ResultSum: ResultSum 400 with 0 processed adds a processed
                        // cash payment of 400. If ResultSum is 0 or already covered, PayOrder is
                        // called without one.
                        if (freshOrder.ResultSum > 0 && freshOrder.ProcessedPaymentsSum < freshOrder.ResultSum)
                        {
                            PluginContext.Operations.AddExternalPaymentItem(
                                sum: freshOrder.ResultSum,
                                processed: true,
                                additionalData: null,
                                relatedOrganizationDetails: null,
                                paymentType: cashPaymentType,
                                order: freshOrder,
                                credentials: adminCredentials);
                        }

                        // Read again so PayOrder receives the order with the payment just added.
                        PluginContext.Operations.PayOrder(PluginContext.Operations.GetOrderById(orderId), false, adminCredentials);
                    }
                }
                else
                {
                    // Есть предоплаты — снимаем и удаляем их, затем удаляем заказ
                    order = PluginContext.Operations.GetOrderById(orderId);

                    // Шаг 1: снимаем обработку с каждой предоплаты перед удалением (удаление processed платежа заблокировано)
                    foreach (var prepay in order.Payments.Where(p => p.IsPrepay).ToList())
                    {
                        try
                        {
                            // Same unprocess-then-delete sequence as in
                            // TryPayOrdersWithFullPrepay, with a re-read after each step; the
                            // prepay objects come from the list copied before the loop.
                            PluginContext.Operations.UnprocessPayment(order, prepay, adminCredentials);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"[Cleanup] UnprocessPayment failed for order {orderId}: {ex.Message}");
                        }
                        order = PluginContext.Operations.GetOrderById(orderId);

                        // Шаг 2: удаляем предоплату как платёж
                        try
                        {
                            PluginContext.Operations.DeleteExternalPaymentItem(prepay, order, adminCredentials);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"[Cleanup] DeleteExternalPaymentItem(prepay) failed for order {orderId}: {ex.Message}");
                        }
                        order = PluginContext.Operations.GetOrderById(orderId);
                    }

                    // Предоплаты сняты — пробуем удалить напрямую
                    try
                    {
                        PluginContext.Operations.DeleteOrderAndHideItemsFromOlap(order, adminCredentials);
                    }
                    catch (Exception)
                    {
                        // Всё ещё не удаётся — закрываем через временный платёж
                        var freshOrder = PluginContext.Operations.GetOrderById(orderId);
                        // Unlike the branch without prepays, only the shortfall is added:
                        // ResultSum 500 with 200 processed adds 300.
                        if (freshOrder.ResultSum > 0 && freshOrder.ProcessedPaymentsSum < freshOrder.ResultSum)
                        {
                            PluginContext.Operations.AddExternalPaymentItem(
                                sum: freshOrder.ResultSum - freshOrder.ProcessedPaymentsSum,
                                processed: true,
                                additionalData: null,
                                relatedOrganizationDetails: null,
                                paymentType: cashPaymentType,
                                order: freshOrder,
                                credentials: adminCredentials);
                        }

                        // Paid on a fresh read, so any payment just added is part of the order
                        // PayOrder receives.
                        PluginContext.Operations.PayOrder(PluginContext.Operations.GetOrderById(orderId), false, adminCredentials);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[Cleanup] Failed to close order {orderId}: {ex.Message}");
            }
        }

        /// <summary>
        /// Builds an order in the named section, adds products, pays its full sum with the payment
        /// type TestConstants.DinersPaymentTypeId and prints a fiscal cheque before payment with
        /// pay: true. The returned order is the one read before the payment and print calls.
        /// </summary>
        public static IOrder CreateFiscalizedOrder(ICredentials credentials,
                                                   string section,
                                                   CardPaymentItemAdditionalData additionalData,
                                                   params Guid[] productsId)
        {
            // No product ids means one product from TestConstants.BaguetteId; otherwise each id is
            // looked up in the given order, duplicates included.
            IProduct[] products = productsId.Any()
                ? productsId.Select(id => PluginContext.Operations.GetProductById(id)).ToArray()
                : [PluginContext.Operations.GetProductById(TestConstants.BaguetteId)];

            // Created with the default guest count of 1, which FillAndGetOrderItemProductsList
            // needs because it takes the only guest with Single.
            var order = CreateOrderInSection(credentials, section);

            var paymentType = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);

            FillAndGetOrderItemProductsList(order, credentials, products);

            // FillAndGetOrderItemProductsList refreshes only its own copy of the reference, so the
            // caller re-reads here to get a FullSum that includes the new items.
            UpdateOrder(ref order);

            // The payment covers order.FullSum, and additionalData is passed through unchanged.
            PluginContext.Operations.AddPaymentItem(
                sum: order.FullSum,
                additionalData: additionalData,
                paymentType: paymentType,
                order: order,
                credentials: credentials);

            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, pay: true, credentials: credentials);

            return order;
        }

        /// <summary>
        /// Replaces the caller's reference with a fresh read by id; the ref lets helpers refresh a
        /// local without a separate assignment.
        /// </summary>
        public static void UpdateOrder(ref IOrder order)
        {
            order = PluginContext.Operations.GetOrderById(order.Id);
        }

        /// <summary>
        /// Creates a one-guest order in "Бар", then in one edit session adds one unit of the
        /// product for that guest and applies the discount type to the order, committing both with
        /// a single SubmitChanges.
        /// </summary>
        public static IOrder TryCreateOrderAndAddDiscount(Guid productId, Guid discountId, ICredentials credentials)
        {
            var order = CreateOrderInBarSection(credentials);
            var guest = order.Guests.Single();

            var product = PluginContext.Operations.GetProductById(productId);
            var discount = PluginContext.Operations.GetDiscountTypeById(discountId);

            // The edit session works on this fresh read of the order, and the same object is what
            // the method returns.
            var updatedOrder = PluginContext.Operations.GetOrderById(order.Id);

            IEditSession editSession = PluginContext.Operations.CreateEditSession();

            var orderProductItem = editSession.AddOrderProductItem(
                1,
                product,
                updatedOrder,
                guest: guest);

            editSession.AddDiscount(discount, updatedOrder);

            PluginContext.Operations.SubmitChanges(editSession, credentials);

            return updatedOrder;
        }

        public static IOrder CreateOrderInBarSection(ICredentials credentials, int guestCount = 1)
        {
            // Picks a random table in "Бар" and delegates to CreateOrderOnTargetTable with
            // guestCount guests.
            var targetTable = GetRandomTableFromBarSection();

            return CreateOrderOnTargetTable(credentials, targetTable, guestCount);
        }

        public static IOrder CreateOrderInSection(ICredentials credentials, string section, int guestCount = 1)
        {
            var targetTable = GetRandomTableFromSection(section);

            return CreateOrderOnTargetTable(credentials, targetTable, guestCount);
        }

        /// <summary>
        /// Stages the order, one guest, 1.5 units of the product from TestConstants.HamburgerId and
        /// one unit of the modifier from TestConstants.MayonnaiseId in a single edit session, so
        /// all are submitted together.
        /// </summary>
        public static IOrder CreateOrderInBarSectionWithProductAndModifier(ICredentials credentials, int guestCount = 1)
        {
            var targetTable = GetRandomTableFromBarSection();

            IEditSession editSession = PluginContext.Operations.CreateEditSession();

            var product = PluginContext.Operations.GetProductById(TestConstants.HamburgerId);
            var productModifier = PluginContext.Operations.GetProductById(TestConstants.MayonnaiseId);

            var targetOrderNew = editSession.CreateOrder(targetTable);
            var guestNew = editSession.AddOrderGuest(order: targetOrderNew);
            var orderModifierNew = editSession.AddOrderProductItem(1.5m, product, targetOrderNew, guest: guestNew);
            // The modifier is tied to the product item by passing it as parent; the third argument
            // is null.
            editSession.AddOrderModifierItem(1, productModifier, null, order: targetOrderNew, parent: orderModifierNew);

            var result = PluginContext.Operations.SubmitChanges(editSession, credentials);
            // result.Get maps the new-order stub to the order stored by the submit.
            return result.Get(targetOrderNew);
        }

        public static IOrder CreateOrderInHallSection(ICredentials credentials, int guestCount = 1)
        {
            var targetTable = GetRandomTableFromHallSection();

            return CreateOrderOnTargetTable(credentials, targetTable, guestCount);
        }

        /// <summary>
        /// All edits go into one session committed by one SubmitChanges; a guestCount of 0 or less
        /// leaves the order with no guests.
        /// </summary>
        public static IOrder CreateOrderOnTargetTable(ICredentials credentials, ITable targetTable, int guestCount = 1)
        {
            IEditSession editSession = PluginContext.Operations.CreateEditSession();

            var targetOrderNew = editSession.CreateOrder(targetTable);

            for (var i = 0; i < guestCount; i++)
            {
                editSession.AddOrderGuest(order: targetOrderNew); // INewOrderGuestItem
            }

            var result = PluginContext.Operations.SubmitChanges(editSession, credentials);
            return result.Get(targetOrderNew); // IOrder
        }

        /// <summary>
        /// Adds one unit of each product for the order's only guest through separate
        /// AddOrderProductItem calls and returns the created items in the same order. Single throws
        /// unless the order has exactly one guest.
        /// </summary>
        public static List<IOrderCookingItem> FillAndGetOrderItemProductsList(IOrder order,
                                                                              ICredentials credentials,
                                                                              params IProduct[] productsToFill)
        {
            var orders = new List<IOrderCookingItem>();

            var orderGuest = order.Guests.Single();

            // An empty product list is replaced by three default products from TestConstants, so
            // callers can fill an order with no product arguments.
            if (!productsToFill.Any())
            {
                productsToFill =
                [
                    PluginContext.Operations.GetProductById(TestConstants.SausageId),
                    PluginContext.Operations.GetProductById(TestConstants.PizzaMargheritaId),
                    PluginContext.Operations.GetProductById(TestConstants.MashedPotatoesId)
                ];
            }

            foreach (var product in productsToFill)
            {
                var item = PluginContext.Operations.AddOrderProductItem(1, product, order, orderGuest, null, credentials);
                orders.Add(item);

                // Each call gets a fresh order, so the next AddOrderProductItem sees the items
                // added so far; the refreshed reference stays local to this method.
                UpdateOrder(ref order);
            }

            return orders;
        }

        /// <summary>
        /// Loads the order and product by id and adds amount units for the given guest in one
        /// direct call, with a new Guid as the first argument and null as the sixth.
        /// </summary>
        public static IOrderProductItem AddProductToOrder(Guid orderId,
                                                          Guid productId,
                                                          decimal amount,
                                                          IOrderGuestItem guest,
                                                          ICredentials credentials)
        {
            var order = PluginContext.Operations.GetOrderById(orderId);
            var product = PluginContext.Operations.GetProductById(productId);

            return PluginContext.Operations.AddOrderProductItem(
                Guid.NewGuid(),
                amount,
                product,
                order,
                guest,
                null,
                credentials);
        }

        /// <summary>
        /// Only stages edits; nothing is submitted, so the caller commits editSession. The item
        /// goes to the order's last guest.
        /// </summary>
        public static INewOrderCompoundItemStub AddSplittedCompoundItemToOrder(IOrder order, IEditSession editSession)
        {
            var orderGuest = order.Guests.Last();

            // Active products are grouped by Template and the last group with a non-null template
            // is used, in the order GroupBy meets them; Last throws if no product has a template.
            var group = PluginContext
                        .Operations
                        .GetActiveProducts()
                        .GroupBy(product => product.Template)
                        .Last(group => group.Key != null);

            var template = group.Key; // ICompoundItemTemplate
            // A size is needed only when the template has a scale; the first size of that scale is
            // taken, otherwise null is passed.
            var templateSize = template.Scale != null ? PluginContext.Operations.GetProductScaleSizes(template.Scale).First() : null;

            INewOrderCompoundItemStub firstCompoundItem = editSession.AddOrderCompoundItem(group.First(), order, orderGuest, templateSize);
            // The group's first product serves both as the compound item and as its primary
            // component.
            editSession.AddPrimaryComponent(group.First(), order, firstCompoundItem);

            return firstCompoundItem;
        }

        /// <summary>
        /// Builds a delivery order in one edit session: phone and address can be left out, the
        /// preorder date is one hour after now and timeToClose is 60 minutes. guestsNames must hold
        /// at least guestsCount names; the single product item goes to the last guest and is added
        /// only when there is at least one guest.
        /// </summary>
        public static IDeliveryOrder CreateDelivery(ICredentials credentials,
                                                    bool hasDeliveryId = true,
                                                    int? number = null,
                                                    bool hasPhone = true,
                                                    bool hasAddress = true,
                                                    IClientStub client = null,
                                                    int guestsCount = 1,
                                                    IList<string> guestsNames = null,
                                                    OrderServiceTypes? orderType = OrderServiceTypes.DeliveryByClient,
                                                    bool hasDeliveryOperator = true,
                                                    bool isForPurchase = false,
                                                    string phoneExtension = null)
        {
            // A null number becomes Rand.GetRandomInt32(10000, 99999), and null names become one
            // random seven-letter Latin name, which covers only the default guestsCount of 1.
            number ??= Rand.GetRandomInt32(10000, 99999);
            guestsNames ??= new List<string> { Rand.GetRandomStringLatin(7) };

            var currentTime = DateTime.Now;

            // Without a phone the PhoneDto still exists but holds a null value; only PhoneValue is
            // passed on.
            var phone = !hasPhone
                ? new PhoneDto { PhoneValue = null, IsMain = true }
                : new PhoneDto { PhoneValue = "+71112227979", IsMain = true };

            // Without an address null is passed; otherwise a fixed street from TestConstants is
            // used with Guid.Empty as the region.
            AddressDto address = !hasAddress
                ? null
                : new AddressDto
                {
                    RegionId = Guid.Empty,
                    StreetId = TestConstants.BolshayaKrasnayaStreetId,
                    House = "79",
                    Flat = "13"
                };

            var preOrderDate = currentTime.AddHours(1);
            // Takes the last order type with the requested service type, and Last throws if none
            // has it; a null orderType passes null.
            var orderTypeData = orderType.HasValue
                ? PluginContext.Operations.GetOrderTypes().Last(t => t.OrderServiceType == orderType)
                : null;

            var timeToClose = TimeSpan.FromMinutes(60);

            // The operator is the last user from GetUsers(false), or null when hasDeliveryOperator
            // is false.
            var deliveryOperator = hasDeliveryOperator ? PluginContext.Operations.GetUsers(false).Last() : null;
            List<IOrderGuestItemStub> aGuests = new();

            // isForPurchase switches the product between
            // TestConstants.OpenPriceBottleForPuschaseId and TestConstants.SausageId.
            var aProduct = PluginContext.Operations.GetProductById(isForPurchase ? TestConstants.OpenPriceBottleForPuschaseId : TestConstants.SausageId);

            IEditSession editSession = PluginContext.Operations.CreateEditSession();

            // hasDeliveryId false passes Guid.Empty as the delivery id; the order id is always a
            // new Guid.
            var targetOrderNew = editSession.CreateDeliveryOrder(
                              orderId: Guid.NewGuid(),
                              deliveryId: hasDeliveryId ? Guid.NewGuid() : Guid.Empty,
                              number: number,
                              openTime: currentTime,
                              phone: phone.PhoneValue,
                              address: address,
                              preorderDate: preOrderDate,
                              orderType: orderTypeData,
                              client: client,
                              deliveryOperator: deliveryOperator,
                              timeToClose: timeToClose,
                              phoneExtension: phoneExtension);

            for (var i = 0; i < guestsCount; i++)
            {
                // guestsNames is indexed by position, so fewer names than guestsCount makes the
                // indexer throw.
                aGuests.Add(editSession.AddOrderGuest(order: targetOrderNew, name: guestsNames[i]));
            }

            // With guestsCount 0 the delivery gets no guests and no product item.
            if (guestsCount != 0)
            {
                editSession.AddOrderProductItem(
                    amount: 1,
                    product: aProduct,
                    order: targetOrderNew,
                    guest: aGuests.Last(),
                    productSize: null);
            }

            var result = PluginContext.Operations.SubmitChanges(editSession, credentials);
            return result.Get(targetOrderNew);
        }

        /// <summary>
        /// Maps onto the overload above: a pickup has no address, and the guest is named by the first entry of
        /// customerNameAndAdditionalInfo (a random name if it is null). The preorder and cooking times, prepaid and
        /// callCenterPickup have no counterpart there and are not used.
        /// </summary>
        public static IDeliveryOrder CreateDelivery(ICredentials adminCredentials,
                                                    bool isPickUp,
                                                    int? preorderedTaminutes,
                                                    bool prepaid,
                                                    bool callCenterPickup,
                                                    IClientStub personalClient,
                                                    int cookingTimeOffsetMinutes,
                                                    IList<string> customerNameAndAdditionalInfo,
                                                    OrderServiceTypes orderServiceTypes)
            => CreateDelivery(adminCredentials,
                              hasAddress: !isPickUp,
                              client: personalClient,
                              guestsNames: customerNameAndAdditionalInfo?.FirstOrDefault() is { } name ? new List<string> { name } : null,
                              orderType: orderServiceTypes);

        /// <summary>
        /// Creates a client with two phones, only the first marked main, null as the fourth
        /// argument and DateTime.Now, and returns the stored client mapped from the stub.
        /// </summary>
        public static IClient CreateClient(ICredentials credentials)
        {
            var phoneDto = new PhoneDto
            {
                PhoneValue = "+79991112233",
                IsMain = true
            };

            var phoneDto2 = new PhoneDto
            {
                PhoneValue = "+79991114455",
                IsMain = false
            };

            IEditSession editSession = PluginContext.Operations.CreateEditSession();

            var newClient = editSession.CreateClient(Guid.NewGuid(),
                                                     "Jonathan",
                                                     new List<PhoneDto> { phoneDto, phoneDto2 },
                                                     null,
                                                     DateTime.Now);

            var result = PluginContext.Operations.SubmitChanges(editSession, credentials);
            return result.Get(newClient);
        }

        public static IClient CreateClientAndChangeAddress(string index, string name, string phoneValue, ICredentials credentials)
        {
            // SearchStreets must find exactly one street for the fixed name or Single throws; a
            // missing region falls back to Guid.Empty.
            var street = PluginContext.Operations.SearchStreets("Большая Красная").Single();
            var region = PluginContext.Operations.GetRegions().LastOrDefault();

            var addressDto = new AddressDto
            {
                StreetId = street.Id,
                RegionId = region?.Id ?? Guid.Empty,
                House = "179",
                Index = index
            };

            var phoneDto = new PhoneDto
            {
                PhoneValue = phoneValue,
                IsMain = true
            };

            IEditSession editSession = PluginContext.Operations.CreateEditSession();

            var newClient = editSession.CreateClient(Guid.NewGuid(),
                                                     name,
                                                     new List<PhoneDto> { phoneDto },
                                                     null,
                                                     DateTime.Now);

            // Set in the same session that creates the client, so client and address are submitted
            // together; the address goes in as a one-element collection with 0 as the second
            // argument.
            editSession.ChangeClientAddresses([addressDto], 0, newClient);

            var result = PluginContext.Operations.SubmitChanges(editSession, credentials);
            return result.Get(newClient);
        }

        /// <summary>
        /// A random Latin string whose length is drawn by Rand.GetRandomInt32 from minRange and
        /// maxRange.
        /// </summary>
        public static string GetRandomClientOrOwnerName(int minRange = 1, int maxRange = 60) => Rand.GetRandomStringLatin(Rand.GetRandomInt32(minRange, maxRange));

        /// <summary>
        /// Returns an existing card for the number; otherwise creates one with the first price
        /// category, null if there is none, and waits until it can be found.
        /// </summary>
        public static IDiscountCard SearchDiscountCardOrCreateIfNotExist(string ownerName, string cardNumber)
        {
            var card = PluginContext.Operations.SearchDiscountCardByNumber(cardNumber);

            if (card is not null)
            {
                return card;
            }

            var priceCategory = PluginContext.Operations.GetPriceCategories().FirstOrDefault();
            PluginContext.Operations.CreateDiscountCard(cardNumber, ownerName, priceCategory);
            // The new card is found by number through the polling search rather than taken from
            // CreateDiscountCard.
            card = SearchDiscountCardByNumberWithTimeout(cardNumber);
            return card;
        }

        public static IDiscountCard SearchDiscountCardByNumberWithTimeout(string cardNumber)
        {
            IDiscountCard discountCard = null;

            // SpinWait.SpinUntil runs the search repeatedly until it returns a card or 60 seconds
            // pass; on timeout the assertion fails the test.
            Assert.IsTrue(SpinWait.SpinUntil(
                () =>
                {
                    // The lambda stores each result in the outer variable, which is how the found
                    // card leaves the wait.
                    discountCard = PluginContext.Operations.SearchDiscountCardByNumber(cardNumber);
                    return discountCard is not null;
                },
                timeout: TimeSpan.FromSeconds(60)),
                "проверка карта была найдена");
            return discountCard;
        }

        /// <summary>
        /// Same as the name helper but alphanumeric, via Rand.GetRandomStringLatinAlphaNum.
        /// </summary>
        public static string GetRandomCardNumber(int minRange = 1, int maxRange = 60) => Rand.GetRandomStringLatinAlphaNum(Rand.GetRandomInt32(minRange, maxRange));

        public static int GetDefaultModifierAmount(IEnumerable<ITemplatedModifierParams> modifierParams,
                                                   IProductGroup modifierGroup,
                                                   IProduct modifier,
                                                   int generalDefaultAmount)
        {
            // Looks up parameters for this group and modifier pair; no match falls back to
            // generalDefaultAmount, and more than one match makes SingleOrDefault throw. Equals is
            // the static object.Equals, so two nulls count as equal.
            return modifierParams.SingleOrDefault(x => Equals(x.ProductGroup, modifierGroup) && Equals(x.Product, modifier))?.DefaultAmount ?? generalDefaultAmount;
        }

        public static decimal GetVegetarianPizzaPrice(string sizeName)
        {
            // Maps the size name to an expected price: "Малая" 230, "Средняя" 240, "Большая" 250;
            // any other name, null included, gives 0.
            switch (sizeName)
            {
                case "Малая":
                    return 230;
                case "Средняя":
                    return 240;
                case "Большая":
                    return 250;
                default:
                    return 0;
            }
        }

        public static void AssertSaleTax(ChequeSale sale, int expectedVat, string expectedTaxId)
        {
            // Assert.Multiple reports every mismatch among IsTaxable, TaxId and Vat together
            // instead of stopping at the first.
            Assert.Multiple(() =>
            {
                Assert.IsTrue(sale.IsTaxable, "Позиция должна облагаться налогом");
                Assert.AreEqual(expectedTaxId, sale.TaxId, "Неверный TaxId");
                Assert.AreEqual(expectedVat, sale.Vat, "Неверная ставка НДС");
            });
        }

        public static void AssertFiscalizedBeforePaymentChequeTask(SampleCashRegister cashRegister, IOrder order)
        {
            // Finds the cheque task by order number and checks its sum, payment count, number,
            // sale count and prepayment sum against the order.
            var orderTask = cashRegister.GetChequeTaskByOrderNumber(order.Number);

            // The expected prepayment is the sum of the order's prepay payments, 0 when there are
            // none.
            var expectedPrepayment = order.Payments
                .Where(p => p.IsPrepay)
                .Sum(p => p.Sum);

            Assert.Multiple(() =>
            {
                Assert.AreEqual(order.FullSum, orderTask.ResultSum, "Суммы в заказе и чеке не совпадают");
                // Only non-prepay payments are counted, against the task's card plus cash
                // payments.
                Assert.AreEqual(order.Payments.Count(p => !p.IsPrepay),
                    orderTask.CardPayments.Count + orderTask.CashPayments.Count,
                    "Количество оплат в заказе и чеке должно совпадать");
                Assert.AreEqual(order.Number, orderTask.OrderNumber, "Номер в заказе и чеке не совпадают");
                Assert.AreEqual(order.Items.Count, orderTask.Sales.Count,
                    "Количество позиций заказа не соответствуют количеству позиций в чеке");
                Assert.AreEqual(expectedPrepayment, orderTask.PrepaymentSum,
                    "Сумма предоплаты в заказе не соответствует сумме предоплаты в чеке");
            });
        }

        public static void AssertCorrectionChequeTasks(
            SampleCashRegister cashRegister,
            IOrder orderAfterCorrection,
            IOrder orderBeforeCorrection)
        {
            var ffdPairs = cashRegister.GetTasksByOrderNumber(orderAfterCorrection.Number);

            // Exactly two tasks are expected for the order number: index 0 is the refund
            // correction for the order before correction, index 1 the sale correction for the
            // order after it.
            Assert.AreEqual(2, ffdPairs.Count);

            Ffd11CorrectionTask refundTask = ffdPairs[0].Task;
            Ffd11CorrectionTask saleTask = ffdPairs[1].Task;

            Assert.Multiple(() =>
            {
                Assert.AreEqual(CorrectionReason.SelfInitiated, refundTask.CorrectionReason,
                    "Причина коррекции должна быть по собственной инициативе");
                Assert.AreEqual(FfdDocumentType.Correction_SaleReturn, refundTask.DocumentType,
                    "Тип чека коррекции должен быть - возврат средств за продажу");
                Assert.AreEqual(orderBeforeCorrection.Items.Count, refundTask.Sales.Count,
                    "Количество позиций в чеке возврата должно быть равно количеству товаров в заказе до коррекции");
                Assert.AreEqual(orderBeforeCorrection.FullSum, refundTask.ResultSum,
                    "Сумма в чеке возврата должна быть равна сумме позиций в заказе до коррекции");

                Assert.AreEqual(CorrectionReason.SelfInitiated, saleTask.CorrectionReason,
                    "Причина коррекции должна быть по собственной инициативе");
                Assert.AreEqual(FfdDocumentType.Correction_Sale, saleTask.DocumentType,
                    "Тип чека коррекции должен быть - продажа");
                // Deleted items are excluded from the after-correction count, while the refund
                // side counts every item of the earlier order.
                Assert.AreEqual(orderAfterCorrection.Items.Count(item => !item.Deleted), saleTask.Sales.Count,
                    "Количество позиций в чеке продажи должно быть равно количеству товаров в заказе после коррекции");
                Assert.AreEqual(orderAfterCorrection.FullSum, saleTask.ResultSum,
                    "Сумма в чеке продажи должна быть равна сумме товаров в заказе после коррекции");
                Assert.AreEqual(orderAfterCorrection.Payments.Where(p => p.IsPrepay).Sum(p => p.Sum), saleTask.PrepaymentSum,
                    "Сумма предоплаты должна быть равна сумме внесенной предоплаты");
            });
        }

        /// <summary>
        /// Polls the register every 50 ms for up to 10 seconds. With countTasks 2 it returns once
        /// at least two documents exist; without it, once any exist. After the timeout it returns a
        /// fresh read, which may hold fewer documents or none.
        /// </summary>
        public static List<PrintTextTask> WaitForNonFiscalDocuments(SampleCashRegister cashRegister, int? countTasks = null)
        {
            var timeout = TimeSpan.FromSeconds(10);
            var startTime = DateTime.UtcNow;

            while (DateTime.UtcNow - startTime < timeout)
            {
                var docs = cashRegister.GetNonFiscalDocuments();

                // Если ждем конкретное количество документов
                if (countTasks.HasValue)
                {
                    if (docs.Count >= countTasks.Value)
                    {
                        return docs;
                    }
                }
                else
                {
                    // При отсутствии указания количества ждем хотя бы один документ
                    if (docs.Any())
                    {
                        return docs;
                    }
                }

                Thread.Sleep(50);
            }

            // Возвращаем то, что получилось к моменту таймаута (даже если пусто)
            return cashRegister.GetNonFiscalDocuments();
        }

        private static void AssertPrinted(List<PrintTextTask> documents, Func<PrintTextTask, bool> predicate, string documentName, int expectedCount)
        {
            // Counts the documents matching the predicate and requires exactly expectedCount, so
            // an extra match fails just as a missing one does.
            var actualCount = documents.Count(predicate);

            Assert.AreEqual(expectedCount, actualCount, $"Ожидалось документов '{documentName}': {expectedCount}, но найдено: {actualCount}");
        }

        public static void AssertServiceChequePrinted(List<PrintTextTask> documents, bool shouldExist = true)
        {
            // A service cheque is a document whose markup root has a bell attribute; one is
            // expected when shouldExist is true, none otherwise.
            var expectedCount = shouldExist ? 1 : 0;
            AssertPrinted(
                documents,
                d => d.Document.Markup.Attribute("bell") != null,
                "Сервисный чек",
                expectedCount);
        }

        public static void AssertPaymentReceiptPrinted(List<PrintTextTask> documents, bool shouldExist = true)
        {
            // Matches documents with any f0 element whose text contains "Квитанция об оплате
            // заказа"; exactly one or none is expected.
            var expectedCount = shouldExist ? 1 : 0;
            AssertPrinted(
                documents,
                d => d.Document.Markup.Descendants("f0").Any(e => e.Value.Contains("Квитанция об оплате заказа")),
                "Квитанция об оплате",
                expectedCount);
        }

        public static void AssertNonFiscalPrechequePrinted(List<PrintTextTask> documents, bool shouldExist = true)
        {
            // Same check for a precheque, matched by the text "ГОСТЕВОЙ СЧЕТ" in an f0 element.
            var expectedCount = shouldExist ? 1 : 0;
            AssertPrinted(
                documents,
                d => d.Document.Markup.Descendants("f0").Any(e => e.Value.Contains("ГОСТЕВОЙ СЧЕТ")),
                "Пречек",
                expectedCount);
        }

        public static void AssertCashMemoChequePrinted(List<PrintTextTask> documents, bool shouldExist = true, int count = 1)
        {
            // count sets how many are expected when shouldExist is true; shouldExist false expects
            // none whatever count is.
            var expectedCount = shouldExist ? count : 0;
            AssertPrinted(
                documents,
                d => d.Document.Markup.Descendants("f0").Any(e => e.Value.Contains("ТОВАРНЫЙ ЧЕК")),
                "Товарный чек",
                expectedCount);
        }
    }
}
