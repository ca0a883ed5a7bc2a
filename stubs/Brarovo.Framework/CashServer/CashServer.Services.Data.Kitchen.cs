// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.Kitchen,
// kitchen orders as the kitchen screens and stickers read them.
using System;
using System.Collections.Generic;

namespace Brarovo.CashServer.Services.Data.Kitchen
{
    public enum KitchenProductsScreen
    {
        KitchenProductsByOrder,
        KitchenProductsByServe,
        KitchenProductsByStatus,
        // The names the kitchen screens save: the products screen (by products or by status, as the
        // grouping setting says) is the status default.
        ByOrders = KitchenProductsByOrder,
        ByProducts = KitchenProductsByStatus,
        ByServes = KitchenProductsByServe,
    }

    public interface IKitchenOrder : IEntity
    {
        IReadOnlyList<IKitchenOrderCookingItem> Items { get; }
    }

    public interface IKitchenOrderItem : IEntity
    {
        bool Deleted { get; }
        IRestaurantSection Kitchen { get; }
        int GetCopiesCount();
    }

    public interface IKitchenOrderCookingItem : IKitchenOrderItem
    {
        IEnumerable<IKitchenOrderItem> WithIncludedSeparateChildren();
    }

    public interface IKitchenOrderModifierItem : IKitchenOrderItem
    {
    }
}
