// Stand-in for the Front plugin API: a set of changes that the Front applies together on SubmitChanges.
using System;
using System.Collections.Generic;
using Brarovo.Front.Api.Data;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Brd;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization.Sections;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Editors.Stubs;

namespace Brarovo.Front.Api.Editors
{
    public interface IEditSession
    {
        INewOrderStub CreateOrder(ITable table);
        INewDeliveryOrderStub CreateDeliveryOrder(Guid orderId, Guid deliveryId, int? number, DateTime openTime, string phone, AddressDto address,
            DateTime? preorderDate, IOrderType orderType, IClientStub client, IUser deliveryOperator, TimeSpan? timeToClose, string phoneExtension);
        INewOrderGuestItemStub AddOrderGuest(IOrderStub order, string name = null);
        INewOrderProductItemStub AddOrderProductItem(decimal amount, IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize = null);
        void AddOrderModifierItem(decimal amount, IProduct product, IProductGroup productGroup, IOrderStub order, IOrderProductItemStub parent);
        INewOrderCompoundItemStub AddOrderCompoundItem(IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize);
        void AddPrimaryComponent(IProduct product, IOrderStub order, INewOrderCompoundItemStub compoundItem);
        void AddDiscount(IDiscountType discountType, IOrderStub order);
        void DeletePrintedOrderItems(string reason, WriteoffOptions writeoffOptions, IOrderStub order, IReadOnlyList<IOrderRootItem> items);
        INewClientStub CreateClient(Guid id, string name, IEnumerable<PhoneDto> phones, string cardNumber, DateTime dateCreated);
        void ChangeClientAddresses(IReadOnlyList<AddressDto> addresses, int defaultAddressIndex, IClientStub client);
        INewReserveStub CreateReserve(DateTime estimatedStartTime, string comment, IClientStub client, ITable table, TimeSpan? duration);
        void ActivateReserveAndBindToOrder(INewReserveStub reserve);
    }

    /// <summary>The objects a submitted edit session created, by the Id of their stub.</summary>
    [Serializable]
    public sealed class SubmitChangesResult
    {
        private readonly Dictionary<Guid, Entity> created = new Dictionary<Guid, Entity>();

        public void Add(Entity entity) => created[entity.Id] = entity;

        public Entity GetEntity(Guid stubId) => created.TryGetValue(stubId, out var entity)
            ? entity
            : throw new KeyNotFoundException($"The edit session created nothing for stub {stubId}.");
    }
}
