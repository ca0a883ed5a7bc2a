/*
 * Guest action push payload: sender, phone, message text and optional order details added to the
 * common transaction fields. Each property has both a DataMember attribute and an explicit
 * camelCase JSON name.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using jalneLio.Common.Enums;
using NotificationService.Contracts.Data.Request.Data;

namespace jalneLio.Service.Contracts.Data.Push
{
    [DataContract]
    public class GuestActionNotificationRequestPushData : CommonTransactionPushDataDto
    {
        [DataMember]
        [JsonProperty("sender")]
        public string Sender { get; set; }
        
        [DataMember]
        [JsonProperty("phone")]
        public string Phone { get; set; }

        [DataMember]
        [JsonProperty("text")]
        public string Text { get; set; }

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
        /// The base constructor runs first and assigns a random Id; the body then replaces it with
        /// the id argument. The enum notificationType is passed on as its member name through
        /// ToString, so renaming an enum member changes the string that is sent.
        /// </summary>
        public GuestActionNotificationRequestPushData(Guid id,
            Guid organizationId,
            Guid? uocId,
            Guid customerId, 
            string sender,
            string phone, 
            string text,
            string subscriptionPassword, 
            string changedOn,
            GuestSubscriptionNotificationTypes notificationType,
            string transactionType,
            int? orderNumber,
            bool? isDelivery,
            Guid? terminalGroupId)
            : base(organizationId, uocId, customerId, notificationType.ToString(), transactionType, changedOn, subscriptionPassword)
        {
            // Must follow the base call, otherwise the random Id from the base would remain.
            Id = id;
            Sender = sender;
            Phone = phone;
            Text = text;
            OrderNumber = orderNumber;
            IsDelivery = isDelivery;
            TerminalGroupId = terminalGroupId;
        }
    }
}
