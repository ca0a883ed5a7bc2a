// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.Kitchen, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Data.Kitchen
{
    public interface IKitchenOrder
    {
    }

    public interface IKitchenOrderCookingItem
    {
    }

    public interface IKitchenOrderModifierItem
    {
    }
}
