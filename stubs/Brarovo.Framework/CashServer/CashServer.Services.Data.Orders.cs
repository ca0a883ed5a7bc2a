// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.Orders, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Data.Orders
{
    public interface IBaseOrder
    {
    }

    public interface ICommonOrder
    {
    }

    public interface ICommonOrderEntity
    {
    }

    public class VatInvoiceParameters
    {
    }

    public interface ICookingOrderItem
    {
    }

    public interface IDishOrderEntry
    {
    }

    public interface IProductOrderItem
    {
    }
}
