// Stand-in for the notification service's request contract (NotificationService.Contracts.Data.Request.Data): the common fields of a transaction push.
using System;
using System.Runtime.Serialization;

namespace NotificationService.Contracts.Data.Request.Data
{
    [DataContract]
    public class TransactionPushDataDto
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "organizationId")]
        public Guid OrganizationId { get; set; }

        [DataMember(Name = "uocId")]
        public Guid? UocId { get; set; }

        [DataMember(Name = "customerId")]
        public Guid CustomerId { get; set; }

        [DataMember(Name = "notificationType")]
        public string NotificationType { get; set; }

        [DataMember(Name = "transactionType")]
        public string TransactionType { get; set; }

        [DataMember(Name = "changedOn")]
        public string ChangedOn { get; set; }

        [DataMember(Name = "subscriptionPassword")]
        public string SubscriptionPassword { get; set; }
    }
}
