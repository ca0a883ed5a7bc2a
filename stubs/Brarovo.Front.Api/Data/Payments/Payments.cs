// Stand-in for the Front plugin API: payment types and the payment items of an order.
using System;

namespace Brarovo.Front.Api.Data.Payments
{
    public enum PaymentTypeKind
    {
        Cash,
        Card,
        /// <summary>Not registered by the fiscal register.</summary>
        NonFiscal
    }

    public interface IPaymentType
    {
        Guid Id { get; }
        string Name { get; }
    }

    public interface IPaymentItem
    {
        Guid Id { get; }
        decimal Sum { get; }
        bool IsPrepay { get; }
        IPaymentType Type { get; }
    }

    public interface IPaymentItemAdditionalData
    {
    }

    /// <summary>Card details of a payment; the stand-in Front reads none of them.</summary>
    [Serializable]
    public sealed class CardPaymentItemAdditionalData : IPaymentItemAdditionalData
    {
        public CardPaymentItemAdditionalData(string additionalData, string cardNumber, string cardTypeName)
        {
        }
    }

    [Serializable]
    public sealed class PaymentType : Entity, IPaymentType
    {
        public string Name { get; set; }
        public PaymentTypeKind Kind { get; set; }
    }

    [Serializable]
    public sealed class PaymentItem : Entity, IPaymentItem
    {
        public decimal Sum { get; set; }
        public bool IsPrepay { get; set; }
        public bool IsProcessed { get; set; }
        public PaymentType Type { get; set; }
        IPaymentType IPaymentItem.Type => Type;
    }
}
