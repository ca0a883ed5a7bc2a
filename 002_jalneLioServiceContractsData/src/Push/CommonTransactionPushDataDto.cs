/*
 * Fills the inherited transaction push fields from constructor arguments, passing changedOn and
 * notificationType through as plain strings. Every construction assigns a fresh random Id, which
 * derived constructors may overwrite after this one has run.
 */
using System;
using NotificationService.Contracts.Data.Request.Data;

namespace jalneLio.Service.Contracts.Data.Push
{
    public class CommonTransactionPushDataDto : TransactionPushDataDto
    {
        public CommonTransactionPushDataDto(Guid organizationId, Guid? uocId, Guid customerId, string notificationType, string transactionType, string changedOn, string subscriptionPassword)
        {
            Id = Guid.NewGuid();
            OrganizationId = organizationId;
            UocId = uocId;
            CustomerId = customerId;
            NotificationType = notificationType;
            TransactionType = transactionType;
            ChangedOn = changedOn;
            SubscriptionPassword = subscriptionPassword;
        }
    }
}
