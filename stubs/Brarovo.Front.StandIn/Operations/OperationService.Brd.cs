// Stand-in for the Front's API operation service: deliveries, reserves and banquets, clients and discount cards.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Brd;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Security;

namespace Brarovo.Front.StandIn
{
    internal sealed partial class OperationService
    {
        /// <summary>A delivery keeps the number the call centre gave it, or takes the next order number.</summary>
        private DeliveryOrder CreateDeliveryOrder(Guid orderId, int? number, IOrderType orderType)
        {
            if (!cafeSessionOpen)
                throw new InvalidOperationException("The cafe session is closed.");
            var delivery = new DeliveryOrder
            {
                Id = orderId,
                Number = number ?? ++lastOrderNumber,
                OrderType = orderType == null ? orderTypes.First(t => t.OrderServiceType == OrderServiceTypes.Common) : orderTypes.Single(t => t.Id == orderType.Id)
            };
            orders.Add(delivery.Id, delivery);
            return delivery;
        }

        public void CancelNewDelivery(IDeliveryOrder deliveryOrder, IDeliveryCancelCause cancelCause, string comment, ICredentials credentials)
        {
            var delivery = GetOpenOrder(deliveryOrder.Id, credentials) as DeliveryOrder ?? throw new ArgumentException($"Order {deliveryOrder.Id} is not a delivery.");
            if (delivery.DeliveryStatus != DeliveryStatus.New)
                throw new InvalidOperationException($"Delivery #{delivery.Number} is {delivery.DeliveryStatus}.");
            if (deliveryCancelCauses.All(c => c.Id != cancelCause.Id))
                throw new ArgumentException($"The Front has no delivery cancel cause {cancelCause.Id}.");
            delivery.DeliveryStatus = DeliveryStatus.Canceled;
            delivery.Status = OrderStatus.Deleted;
        }

        public IReadOnlyList<IReserve> GetReserves() => reserves.Values.ToList<IReserve>();

        public void CancelReserve(IReserve reserve, ReserveCancelReason cancelReason, ICredentials credentials)
        {
            GetEmployee(credentials);
            var target = Find(reserves, reserve.Id, "reserve");
            if (target.Status != ReserveStatus.NotConfirmed && target.Status != ReserveStatus.Confirmed)
                throw new InvalidOperationException($"Reserve {target.Id} is {target.Status}.");
            target.Status = ReserveStatus.Cancelled;
        }

        /// <summary>
        /// The estimated start time and comment are ignored in this stub, while the Front keeps
        /// them on the banquet.
        /// </summary>
        public IReserve CreateBanquet(DateTime estimatedStartTime, string comment, IClient client, IOrder order, ICredentials credentials)
        {
            var target = GetOpenOrder(order.Id, credentials);
            var banquet = new Reserve
            {
                Id = Guid.NewGuid(),
                IsBanquet = true,
                Status = ReserveStatus.Confirmed,
                Client = Find(clients, client.Id, "client"),
                Table = target.Table,
                Order = target
            };
            reserves.Add(banquet.Id, banquet);
            return banquet;
        }

        public void StartBanquet(IReserve banquet, IUser user, ICredentials credentials)
        {
            GetEmployee(credentials);
            var target = Find(reserves, banquet.Id, "reserve");
            if (!target.IsBanquet || (target.Status != ReserveStatus.NotConfirmed && target.Status != ReserveStatus.Confirmed))
                throw new InvalidOperationException($"Reserve {target.Id} is not a banquet waiting to start.");
            target.Status = ReserveStatus.Started;
        }

        public IClient GetClientById(Guid clientId) => Find(clients, clientId, "client");

        public IDiscountCard SearchDiscountCardByNumber(string number) => discountCards.FirstOrDefault(c => c.Number == number);

        /// <summary>
        /// The owner name and price category are dropped here; the Front's card carries them.
        /// </summary>
        public void CreateDiscountCard(string number, string ownerName, IPriceCategory priceCategory)
        {
            if (discountCards.Any(c => c.Number == number))
                throw new InvalidOperationException($"Discount card {number} exists already.");
            discountCards.Add(new DiscountCard { Id = Guid.NewGuid(), Number = number });
        }
    }
}
