// Stand-in for the Front's edit session: kept by the Front, it records the changes a plugin makes through it and applies
// them in that order when the plugin submits it.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Brd;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization.Sections;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.Editors.Stubs;

namespace Brarovo.Front.StandIn
{
    internal sealed partial class OperationService
    {
        private sealed class EditSession : MarshalByRefObject, IEditSession
        {
            private readonly OperationService front;

            public EditSession(OperationService front)
            {
                this.front = front;
            }

            /// <summary>The recorded changes; each gets the submitting user and the result to add what it creates to.</summary>
            public List<Action<Employee, SubmitChangesResult>> Changes { get; } = new List<Action<Employee, SubmitChangesResult>>();

            private NewEntityStub Record(Guid id, Action<Employee, SubmitChangesResult> change)
            {
                Changes.Add(change);
                return new NewEntityStub(id);
            }

            public INewOrderStub CreateOrder(ITable table)
            {
                var id = Guid.NewGuid();
                return Record(id, (employee, result) => result.Add(front.CreateOrder(id, front.tables.Single(t => t.Id == table.Id), employee)));
            }

            /// <summary>
            /// This stub keeps only the delivery's id, number and order type; the phone, address,
            /// client, operator, preorder date, time to close and extension, which the Front stores
            /// on the delivery, are ignored.
            /// </summary>
            public INewDeliveryOrderStub CreateDeliveryOrder(Guid orderId, Guid deliveryId, int? number, DateTime openTime, string phone, AddressDto address,
                DateTime? preorderDate, IOrderType orderType, IClientStub client, IUser deliveryOperator, TimeSpan? timeToClose, string phoneExtension)
                => Record(orderId, (employee, result) => result.Add(front.CreateDeliveryOrder(orderId, number, orderType)));

            public INewOrderGuestItemStub AddOrderGuest(IOrderStub order, string name = null)
            {
                var id = Guid.NewGuid();
                return Record(id, (employee, result) => AddGuest(front.GetOrder(order.Id), id, name));
            }

            public INewOrderProductItemStub AddOrderProductItem(decimal amount, IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize = null)
            {
                var id = Guid.NewGuid();
                return Record(id, (employee, result) => front.AddItem(front.GetOrder(order.Id), id, amount, product, guest.Id));
            }

            /// <summary>The stand-in Front keeps a modifier as an item of the guest its parent item belongs to.</summary>
            public void AddOrderModifierItem(decimal amount, IProduct product, IProductGroup productGroup, IOrderStub order, IOrderProductItemStub parent)
                => Record(Guid.NewGuid(), (employee, result) =>
                {
                    var target = front.GetOrder(order.Id);
                    front.AddItem(target, Guid.NewGuid(), amount, product, GetItem(target, parent.Id).GuestId);
                });

            public INewOrderCompoundItemStub AddOrderCompoundItem(IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize)
                => throw new NotSupportedException("The stand-in Front's catalogue has no compound items.");

            public void AddPrimaryComponent(IProduct product, IOrderStub order, INewOrderCompoundItemStub compoundItem)
                => throw new NotSupportedException("The stand-in Front's catalogue has no compound items.");

            public void AddDiscount(IDiscountType discountType, IOrderStub order)
                => Record(Guid.NewGuid(), (employee, result) => front.GetOrder(order.Id).Discounts.Add(Find(front.discountTypes, discountType.Id, "discount type")));

            public void DeletePrintedOrderItems(string reason, WriteoffOptions writeoffOptions, IOrderStub order, IReadOnlyList<IOrderRootItem> items)
                => Record(Guid.NewGuid(), (employee, result) => front.DeleteItems(front.GetOrder(order.Id), writeoffOptions, items));

            public INewClientStub CreateClient(Guid id, string name, IEnumerable<PhoneDto> phones, string cardNumber, DateTime dateCreated)
                => Record(id, (employee, result) =>
                {
                    var client = new Client { Id = id, Name = name };
                    front.clients.Add(id, client);
                    if (!string.IsNullOrEmpty(cardNumber))
                        front.discountCards.Add(new DiscountCard { Id = Guid.NewGuid(), Number = cardNumber });
                    result.Add(client);
                });

            /// <summary>
            /// The recorded change only looks the client up, so the addresses and default index are
            /// dropped, unlike the Front, which replaces the client's addresses.
            /// </summary>
            public void ChangeClientAddresses(IReadOnlyList<AddressDto> addresses, int defaultAddressIndex, IClientStub client)
                => Record(Guid.NewGuid(), (employee, result) => Find(front.clients, client.Id, "client"));

            /// <summary>
            /// This stub ignores the estimated start time, comment and duration that the Front
            /// keeps on the reserve.
            /// </summary>
            public INewReserveStub CreateReserve(DateTime estimatedStartTime, string comment, IClientStub client, ITable table, TimeSpan? duration)
            {
                var id = Guid.NewGuid();
                return Record(id, (employee, result) =>
                {
                    var reserve = new Reserve
                    {
                        Id = id,
                        Status = ReserveStatus.NotConfirmed,
                        Client = Find(front.clients, client.Id, "client"),
                        Table = front.tables.Single(t => t.Id == table.Id)
                    };
                    front.reserves.Add(id, reserve);
                    result.Add(reserve);
                });
            }

            /// <summary>Opens an order on the reserve's table for the reserve's guest and starts the reserve.</summary>
            public void ActivateReserveAndBindToOrder(INewReserveStub reserve)
                => Record(Guid.NewGuid(), (employee, result) =>
                {
                    var target = Find(front.reserves, reserve.Id, "reserve");
                    target.Order = front.CreateOrder(Guid.NewGuid(), target.Table, employee);
                    AddGuest(target.Order, Guid.NewGuid(), target.Client.Name);
                    target.Status = ReserveStatus.Started;
                });
        }
    }
}
