// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.EntityBuilders.Orders, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.EntityBuilders.Orders
{
    public interface IBaseOrderBuilder
    {
    }

    public interface ICompoundOrderItemBuilder
    {
    }

    public interface IProductOrderItemBuilder
    {
    }
}
