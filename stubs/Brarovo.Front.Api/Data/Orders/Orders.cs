// Stand-in for the Front plugin API: orders, deliveries, their guests and items, order types and item removal options.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Organization.Sections;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Editors.Stubs;

namespace Brarovo.Front.Api.Data.Orders
{
    public enum OrderStatus
    {
        New,
        Bill,
        Closed,
        Deleted
    }

    public enum DeliveryStatus
    {
        New,
        Closed,
        Canceled
    }

    public enum OrderServiceTypes
    {
        Common,
        DeliveryByCourier,
        DeliveryByClient,
        DeliveryPickUp = DeliveryByClient
    }

    public interface IOrderType
    {
        Guid Id { get; }
        OrderServiceTypes OrderServiceType { get; }
    }

    public interface IOrder : IOrderStub
    {
        int Number { get; }
        OrderStatus Status { get; }
        IOrderType OrderType { get; }
        IReadOnlyList<IOrderGuestItem> Guests { get; }
        IReadOnlyList<IOrderRootItem> Items { get; }
        IReadOnlyList<IPaymentItem> Payments { get; }
        /// <summary>Sum of the items that are not deleted.</summary>
        decimal FullSum { get; }
        /// <summary>FullSum after discounts.</summary>
        decimal ResultSum { get; }
        decimal ProcessedPaymentsSum { get; }
        bool IsFiscalizedBeforePayment { get; }
    }

    public interface IDeliveryOrder : IOrder
    {
        DeliveryStatus DeliveryStatus { get; }
    }

    public interface IOrderGuestItem : IOrderGuestItemStub
    {
    }

    public interface IOrderRootItem
    {
        Guid Id { get; }
        bool Deleted { get; }
    }

    public interface IOrderCookingItem : IOrderRootItem
    {
        DateTime? PrintTime { get; }
    }

    public interface IOrderProductItem : IOrderCookingItem, IOrderProductItemStub
    {
        decimal Price { get; }
    }

    [Serializable]
    public sealed class OrderType : Entity, IOrderType
    {
        public OrderServiceTypes OrderServiceType { get; set; }
    }

    [Serializable]
    public class Order : Entity, IOrder
    {
        public int Number { get; set; }
        public OrderStatus Status { get; set; }
        public IOrderType OrderType { get; set; }
        public Table Table { get; set; }
        public List<OrderGuestItem> Guests { get; } = new List<OrderGuestItem>();
        public List<OrderProductItem> Items { get; } = new List<OrderProductItem>();
        public List<PaymentItem> Payments { get; } = new List<PaymentItem>();
        public List<DiscountType> Discounts { get; } = new List<DiscountType>();
        public bool IsFiscalizedBeforePayment { get; set; }

        public decimal FullSum => Items.Where(i => !i.Deleted).Sum(i => i.Sum);
        public decimal ResultSum => Math.Max(0m, FullSum * (100m - Discounts.Sum(d => d.Percent)) / 100m);
        public decimal ProcessedPaymentsSum => Payments.Where(p => p.IsProcessed).Sum(p => p.Sum);

        IReadOnlyList<IOrderGuestItem> IOrder.Guests => Guests;
        IReadOnlyList<IOrderRootItem> IOrder.Items => Items;
        IReadOnlyList<IPaymentItem> IOrder.Payments => Payments;
    }

    [Serializable]
    public sealed class DeliveryOrder : Order, IDeliveryOrder
    {
        public DeliveryStatus DeliveryStatus { get; set; }
    }

    [Serializable]
    public sealed class OrderGuestItem : Entity, IOrderGuestItem
    {
        public string Name { get; set; }
    }

    [Serializable]
    public sealed class OrderProductItem : Entity, IOrderProductItem
    {
        public Product Product { get; set; }
        public Guid GuestId { get; set; }
        public decimal Amount { get; set; }
        public decimal Price { get; set; }
        public bool Deleted { get; set; }
        public DateTime? PrintTime { get; set; }
        public decimal Sum => Price * Amount;
    }

    /// <summary>How deleted items are written off; the stand-in Front checks only the removal type.</summary>
    [Serializable]
    public sealed class WriteoffOptions
    {
        private WriteoffOptions(IRemovalType removalType)
        {
            RemovalType = removalType;
        }

        public IRemovalType RemovalType { get; }

        public static WriteoffOptions WithoutWriteoff(IRemovalType removalType) => new WriteoffOptions(removalType);
        public static WriteoffOptions WriteoffToCafe(IRemovalType removalType) => new WriteoffOptions(removalType);
        public static WriteoffOptions Auto(IRemovalType removalType) => new WriteoffOptions(removalType);
    }

    /// <summary>Where the fiscal register sends the electronic receipt (the stand-in Front reads only these two).</summary>
    [Serializable]
    public sealed class ChequeAdditionalInfo
    {
        public ChequeAdditionalInfo(bool needReceipt, string phone, string email, string settlementPlace, string buyerName, bool isBuyerForeign)
        {
            Phone = phone;
            Email = email;
        }

        public string Phone { get; }
        public string Email { get; }
    }
}
