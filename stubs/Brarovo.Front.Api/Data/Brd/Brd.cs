// Stand-in for the Front plugin API: clients, reserves and banquets, addresses, streets, discount cards, delivery cancel causes.
using System;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization.Sections;
using Brarovo.Front.Api.Editors.Stubs;

namespace Brarovo.Front.Api.Data.Brd
{
    public enum ReserveStatus
    {
        NotConfirmed,
        Confirmed,
        Started,
        Cancelled
    }

    public enum ReserveCancelReason
    {
        ByOperator,
    }

    public interface IClient : IClientStub
    {
    }

    public interface IReserve
    {
        Guid Id { get; }
        ReserveStatus Status { get; }
        /// <summary>Null until the reserve is bound to an order.</summary>
        IOrder Order { get; }
    }

    public interface IDiscountCard
    {
    }

    public interface IStreet
    {
        Guid Id { get; }
    }

    public interface IRegion
    {
        Guid Id { get; }
    }

    public interface IDeliveryCancelCause
    {
        Guid Id { get; }
        string Name { get; }
    }

    [Serializable]
    public sealed class PhoneDto
    {
        public string PhoneValue { get; set; }
        public bool IsMain { get; set; }
    }

    [Serializable]
    public sealed class AddressDto
    {
        public Guid StreetId { get; set; }
        public Guid RegionId { get; set; }
        public string House { get; set; }
        public string Flat { get; set; }
        public string Index { get; set; }
    }

    [Serializable]
    public sealed class Client : Entity, IClient
    {
        public string Name { get; set; }
    }

    [Serializable]
    public sealed class Reserve : Entity, IReserve
    {
        public ReserveStatus Status { get; set; }
        public bool IsBanquet { get; set; }
        public Client Client { get; set; }
        public Table Table { get; set; }
        public Order Order { get; set; }
        IOrder IReserve.Order => Order;
    }

    [Serializable]
    public sealed class DiscountCard : Entity, IDiscountCard
    {
        public string Number { get; set; }
    }

    [Serializable]
    public sealed class Street : Entity, IStreet
    {
        public string Name { get; set; }
    }

    [Serializable]
    public sealed class DeliveryCancelCause : Entity, IDeliveryCancelCause
    {
        public string Name { get; set; }
    }
}
