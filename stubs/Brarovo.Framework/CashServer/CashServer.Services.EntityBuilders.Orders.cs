// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.EntityBuilders.Orders,
// the editable copies of orders.
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.BraratroCard51;
using Brarovo.CashServer.Services.Data.Orders;

namespace Brarovo.CashServer.Services.EntityBuilders.Orders
{
    public interface IBaseOrderBuilder : IEntity
    {
        OrderStatus Status { get; }
        IReadOnlyList<ICookingOrderItem> Items { get; }
        IRestaurantSection RestaurantSection { get; }
        OrderBraratroCard51Info BraratroCard51Info { get; }
        ChequeAdditionalInfo ChequeAdditionalInfo { get; set; }
        bool IsDeliveryOrBanquetOrder();
        bool IsFiscalizedBeforePayment();
        bool IsReserveOrder();
        IBaseOrderEntity ToBaseOrder();
        bool? AddAutomaticPayments();
    }

    public interface IDeliveryOrderBuilder : IBaseOrderBuilder
    {
        new IDeliveryOrderEntity ToBaseOrder();
    }

    public class OrderBraratroCard51Info
    {
        public AuthorizationData AuthorizationData { get; set; }
    }

    public interface IOrderItemBuilder : IEntity
    {
    }

    public interface IProductOrderItemBuilder : IOrderItemBuilder
    {
        IProduct Dish { get; }
    }

    public interface ICompoundOrderItemBuilder : IOrderItemBuilder
    {
        string GetLocalizedName();
    }

    public static class OrderItemExtensions
    {
        public static IEnumerable<IOrderItem> WithIncludedChildren(this IEnumerable<IOrderItem> items)
        {
            foreach (var item in items)
                foreach (var child in item.WithIncludedChildren())
                    yield return child;
        }
    }
}
