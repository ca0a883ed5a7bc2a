// Stand-in for the Front's API operation service: orders, their edit sessions, items, kitchen and bill printouts,
// deletion and storno.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization.Sections;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.Exceptions;

namespace Brarovo.Front.StandIn
{
    internal sealed partial class OperationService
    {
        public IOrder GetOrderById(Guid orderId) => GetOrder(orderId);

        public IReadOnlyList<IOrder> GetOrders(bool includeClosed, bool includeDeleted)
            => orders.Values.Where(o => (includeClosed || o.Status != OrderStatus.Closed) && (includeDeleted || o.Status != OrderStatus.Deleted)).ToList<IOrder>();

        public IDeliveryOrder GetDeliveryOrderById(Guid orderId) => GetOrder(orderId) as DeliveryOrder ?? throw new ArgumentException($"Order {orderId} is not a delivery.");

        public IReadOnlyList<IDeliveryOrder> GetDeliveryOrders(bool includeClosed)
            => orders.Values.OfType<DeliveryOrder>()
                .Where(d => includeClosed || (d.DeliveryStatus != DeliveryStatus.Closed && d.DeliveryStatus != DeliveryStatus.Canceled))
                .ToList<IDeliveryOrder>();

        public IEditSession CreateEditSession() => new EditSession(this);

        public SubmitChangesResult SubmitChanges(IEditSession editSession, ICredentials credentials)
        {
            var employee = GetEmployee(credentials);
            var result = new SubmitChangesResult();
            foreach (var change in ((EditSession)editSession).Changes)
                change(employee, result);
            return result;
        }

        /// <summary>A new table order with the next number; the user needs an open personal session.</summary>
        private Order CreateOrder(Guid orderId, Table table, Employee employee)
        {
            if (!cafeSessionOpen)
                throw new InvalidOperationException("The cafe session is closed.");
            if (!personalSessions.Contains(employee.User.Id))
                throw new InvalidOperationException($"{employee.User.Name} has no open personal session.");
            var order = new Order
            {
                Id = orderId,
                Number = ++lastOrderNumber,
                Table = table,
                OrderType = orderTypes.First(t => t.OrderServiceType == OrderServiceTypes.Common)
            };
            orders.Add(order.Id, order);
            return order;
        }

        private static OrderGuestItem AddGuest(Order order, Guid guestId, string name)
        {
            var guest = new OrderGuestItem { Id = guestId, Name = name ?? $"Гость {order.Guests.Count + 1}" };
            order.Guests.Add(guest);
            return guest;
        }

        private OrderProductItem AddItem(Order order, Guid itemId, decimal amount, IProduct product, Guid guestId)
        {
            if (order.Guests.All(g => g.Id != guestId))
                throw new ArgumentException($"Order #{order.Number} has no guest {guestId}.");
            var known = Find(products, product.Id, "product");
            var item = new OrderProductItem { Id = itemId, Product = known, GuestId = guestId, Amount = amount, Price = known.Price };
            order.Items.Add(item);
            return item;
        }

        /// <summary>
        /// The product size is ignored here: the item always takes the product's own price, where
        /// the Front prices the chosen size.
        /// </summary>
        public IOrderProductItem AddOrderProductItem(Guid id, decimal amount, IProduct product, IOrder order, IOrderGuestItem guest, IProductSize productSize = null,
            ICredentials credentials = null)
            => AddItem(GetOpenOrder(order.Id, credentials), id, amount, product, guest.Id);

        public IOrderProductItem AddOrderProductItem(decimal amount, IProduct product, IOrder order, IOrderGuestItem guest, IProductSize productSize, ICredentials credentials)
            => AddOrderProductItem(Guid.NewGuid(), amount, product, order, guest, productSize, credentials);

        public void PrintOrderItems(IOrder order, IReadOnlyList<IOrderCookingItem> items, ICredentials credentials)
        {
            var openOrder = GetOpenOrder(order.Id, credentials);
            PrintService(openOrder, items.Select(i => GetItem(openOrder, i.Id)).ToList());
        }

        /// <summary>The kitchen printout of the items; marks them printed.</summary>
        private void PrintService(Order order, IReadOnlyList<OrderProductItem> items)
        {
            if (items.Count == 0)
                return;
            Print(Printouts.ServiceCheque(order, items));
            foreach (var item in items)
                item.PrintTime = DateTime.Now;
        }

        public void PrintBillCheque(IOrder order, ICredentials credentials)
        {
            var openOrder = GetOpenOrder(order.Id, credentials);
            Print(Printouts.GuestBill(openOrder));
            openOrder.Status = OrderStatus.Bill;
        }

        public void SplitOrderCookingItem(decimal amount, IOrder order, IOrderCookingItem item, ICredentials credentials)
        {
            var openOrder = GetOpenOrder(order.Id, credentials);
            var source = GetItem(openOrder, item.Id);
            if (amount <= 0 || amount >= source.Amount)
                throw new ArgumentOutOfRangeException(nameof(amount), amount, $"Only a part of the item's amount {source.Amount} can be split off.");
            source.Amount -= amount;
            openOrder.Items.Insert(openOrder.Items.IndexOf(source) + 1, new OrderProductItem
            {
                Id = Guid.NewGuid(),
                Product = source.Product,
                GuestId = source.GuestId,
                Amount = amount,
                Price = source.Price,
                PrintTime = source.PrintTime
            });
        }

        public void DeletePrintedOrderItems(string reason, WriteoffOptions writeoffOptions, IOrder order, IReadOnlyList<IOrderRootItem> items, ICredentials credentials)
            => DeleteItems(GetOpenOrder(order.Id, credentials), writeoffOptions, items);

        /// <summary>Deleted items stay in the order, marked deleted, and no longer count in its sums.</summary>
        private void DeleteItems(Order order, WriteoffOptions writeoffOptions, IReadOnlyList<IOrderRootItem> items)
        {
            Find(removalTypes, writeoffOptions.RemovalType.Id, "removal type");
            foreach (var item in items)
                GetItem(order, item.Id).Deleted = true;
        }

        public void CancelBill(IOrder order, ICredentials credentials)
        {
            var openOrder = GetOpenOrder(order.Id, credentials);
            if (fiscalized.TryGetValue(openOrder.Id, out var state))
            {
                openOrder.Payments.RemoveAll(p => !p.IsPrepay);
                state.CorrectionPending = true;
            }
            openOrder.Status = OrderStatus.New;
        }

        public void DeleteOrder(IOrder order, ICredentials credentials) => Delete(GetOpenOrder(order.Id, credentials));

        /// <summary>
        /// This stub only deletes the order, just as DeleteOrder does, and hides nothing from OLAP,
        /// unlike the Front.
        /// </summary>
        public void DeleteOrderAndHideItemsFromOlap(IOrder order, ICredentials credentials) => Delete(GetOpenOrder(order.Id, credentials));

        /// <summary>Printed items must be deleted first and processed payments unprocessed.</summary>
        private static void Delete(Order order)
        {
            if (order.Items.Any(i => !i.Deleted && i.PrintTime.HasValue))
                throw new InvalidOperationException($"Order #{order.Number} has printed items; delete them first.");
            if (order.Payments.Any(p => p.IsProcessed))
                throw new InvalidOperationException($"Order #{order.Number} has processed payments.");
            order.Payments.Clear();
            order.Status = OrderStatus.Deleted;
        }

        /// <summary>
        /// Refunds the closed order's fiscal cheque and opens a new unpaid order with the same items, to be paid again.
        /// </summary>
        public IOrder StornoOrder(IOrder order, ICredentials credentials)
        {
            var employee = GetEmployee(credentials);
            var closed = GetOrder(order.Id);
            if (closed.Status != OrderStatus.Closed)
                throw new PaymentActionFailedException($"Storno of order #{closed.Number} ({closed.Id}) failed.",
                    PaymentActionFailedExceptionReason.OrderStatusIsNotClosed, "Сторнировать можно только закрытый заказ.");
            var refund = BuildChequeTask(closed, null);
            refund.IsRefund = true;
            DoOnRegister(closed, "Storno", register => register.DoCheque(refund));

            var copy = CreateOrder(Guid.NewGuid(), closed.Table, employee);
            foreach (var guest in closed.Guests)
                AddGuest(copy, guest.Id, guest.Name);
            foreach (var item in closed.Items.Where(i => !i.Deleted))
                copy.Items.Add(new OrderProductItem { Id = item.Id, Product = item.Product, GuestId = item.GuestId, Amount = item.Amount, Price = item.Price });
            return copy;
        }
    }
}
