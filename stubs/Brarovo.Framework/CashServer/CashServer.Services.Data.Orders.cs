// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.Orders,
// orders and their items as the front-end reads them.
using System;
using System.Collections.Generic;
using Brarovo.CashServer.Services.EntityBuilders.Orders;

namespace Brarovo.CashServer.Services.Data.Orders
{
    /// <summary>
    /// Order and order-item contracts, two data classes and one helper. IsOpenStatus counts only
    /// New and Bill as open. In this stub VatInvoiceParameters takes documentTime and isOriginal
    /// but keeps neither.
    /// </summary>
    public interface IBaseOrder : IEntity
    {
        int Number { get; }
        OrderCloseInfo CloseInfo { get; }
        bool? Storned { get; }
        bool IsFastFoodOrder();
        bool IsStorned();
        bool IsTableServiceOrder();
        IBaseOrderBuilder CreateBuilder();
        void Save(LockInfo.ILockedObjectsToken token);
    }

    public class OrderCloseInfo
    {
        public DateTime CloseTime { get; set; }
    }

    public interface ICommonOrder : IBaseOrder
    {
    }

    public interface ICommonOrderEntity : ICommonOrder, IBaseOrderEntity
    {
    }

    public interface IOrderItem : IEntity
    {
        int Rank { get; }
        IEnumerable<IOrderItem> WithIncludedChildren();
    }

    public interface ICookingOrderItem : IOrderItem
    {
        IRestaurantSection CookingPlace { get; }
    }

    /// <summary>A modifier bound to a dish by a choice.</summary>
    public interface IChoiceBindingEntry : IOrderItem
    {
        bool GetCookWithMainDish();
        IRestaurantSection GetCookingPlace();
    }

    public interface IDishOrderEntry : ICookingOrderItem
    {
    }

    public interface IProductOrderItem : ICookingOrderItem
    {
        IProduct Product { get; }
    }

    public class VatInvoiceParameters
    {
        public VatInvoiceParameters(IBaseOrder order, Guid customerId, string chequeNumber, string documentNumber, DateTime documentTime, bool isOriginal)
        {
            Order = order;
            CustomerId = customerId;
            ChequeNumber = chequeNumber;
            DocumentNumber = documentNumber;
        }

        public IBaseOrder Order { get; }

        public Guid CustomerId { get; }

        public string ChequeNumber { get; }

        public string DocumentNumber { get; }
    }

    public abstract class AbstractVatInvoiceItem
    {
        public string Name { get; set; }

        public decimal Sum { get; set; }
    }

    public static class OrderStatusExtensions
    {
        public static bool IsOpenStatus(this OrderStatus status) => status == OrderStatus.New || status == OrderStatus.Bill;
    }
}
