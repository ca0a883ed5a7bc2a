// Stand-in for the Front plugin API: the refusal of a payment operation, with its reason and details for the user.
using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.Exceptions
{
    public enum PaymentActionFailedExceptionReason
    {
        UnsufficientRightsForRussianFiscalInt,
        NoPrecheckPrinted,
        OrderStatusIsNotClosed,
        CashRegisterFailed
    }

    [Serializable]
    public sealed class PaymentActionFailedException : Exception
    {
        public PaymentActionFailedException(string message, PaymentActionFailedExceptionReason reason, string details, Exception innerException = null)
            : base(message, innerException)
        {
            Reason = reason;
            Details = details;
        }

        private PaymentActionFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Reason = (PaymentActionFailedExceptionReason)info.GetInt32(nameof(Reason));
            Details = info.GetString(nameof(Details));
        }

        public PaymentActionFailedExceptionReason Reason { get; }
        public string Details { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(Reason), (int)Reason);
            info.AddValue(nameof(Details), Details);
        }
    }
}
