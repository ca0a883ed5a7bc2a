// Stand-in for the Front plugin API: the references an edit session hands out for what it is going to create.
using System;

namespace Brarovo.Front.Api.Editors.Stubs
{
    /// <summary>An existing order or one an edit session creates.</summary>
    public interface IOrderStub
    {
        Guid Id { get; }
    }

    public interface INewOrderStub : IOrderStub
    {
    }

    public interface INewDeliveryOrderStub : IOrderStub
    {
    }

    public interface IOrderGuestItemStub
    {
        Guid Id { get; }
    }

    public interface INewOrderGuestItemStub : IOrderGuestItemStub
    {
    }

    public interface IOrderProductItemStub
    {
        Guid Id { get; }
    }

    public interface INewOrderProductItemStub : IOrderProductItemStub
    {
    }

    public interface INewOrderCompoundItemStub
    {
    }

    public interface IClientStub
    {
        Guid Id { get; }
    }

    public interface INewClientStub : IClientStub
    {
    }

    public interface INewReserveStub
    {
        Guid Id { get; }
    }

    /// <summary>What an edit session hands out: the Id the created object gets when the session is submitted.</summary>
    [Serializable]
    public sealed class NewEntityStub : INewOrderStub, INewDeliveryOrderStub, INewOrderGuestItemStub, INewOrderProductItemStub,
        INewOrderCompoundItemStub, INewClientStub, INewReserveStub
    {
        public NewEntityStub(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; }
    }
}
