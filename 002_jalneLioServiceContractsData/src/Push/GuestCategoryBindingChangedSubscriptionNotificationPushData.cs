/*
 * Push payload reporting that a guest's category binding changed, with optional order details. The
 * category id is exposed under two JSON keys so that consumers reading either key receive the same
 * value.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using jalneLio.Common.Enums;
using NotificationService.Contracts.Data.Request.Data;

namespace jalneLio.Service.Contracts.Data.Push
{
    [DataContract]
    public class GuestCategoryBindingChangedSubscriptionNotificationPushData : CommonTransactionPushDataDto
    {
        /// <summary>
        /// Kept only for readers of the older key; the constructor fills it from the same
        /// categoryId argument as CategoryId.
        /// </summary>
        [DataMember]
        [JsonProperty("сategoryId")]
        [Obsolete("Current field contains Cyrillic 'с', use CategoryId field instead.")]
        public Guid CategoryIdObsolete { get; set; }

        [DataMember]
        [JsonProperty("categoryId")]
        public Guid CategoryId { get; set; }
        
        [DataMember]
        [JsonProperty("orderNumber")]
        public int? OrderNumber { get; set; }

        [DataMember]
        [JsonProperty("isDelivery")]
        public bool? IsDelivery { get; set; }

        [DataMember]
        [JsonProperty("terminalGroupId")]
        public Guid? TerminalGroupId { get; set; }

        /// <summary>
        /// The base constructor sets a random Id first; this body overwrites it with the id
        /// argument and copies categoryId into both category properties.
        /// </summary>
        public GuestCategoryBindingChangedSubscriptionNotificationPushData(Guid id,
            Guid organizationId,
            Guid? uocId,
            GuestSubscriptionNotificationTypes notificationType,
            Guid customerId,
            string transactionType,
            string subscriptionPassword,
            string changedOn,
            Guid categoryId,
            int? orderNumber,
            bool? isDelivery,
            Guid? terminalGroupId)
            : base(organizationId, uocId, customerId, notificationType.ToString(), transactionType, changedOn, subscriptionPassword)
        {
            Id = id;
            CategoryId = categoryId;
            // Dropping this assignment would send an empty Guid under the older key.
            CategoryIdObsolete = categoryId;
            OrderNumber = orderNumber;
            IsDelivery = isDelivery;
            TerminalGroupId = terminalGroupId;
        }
    }
}
