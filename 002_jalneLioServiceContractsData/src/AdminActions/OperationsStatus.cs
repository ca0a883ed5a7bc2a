/*
 * Set of operation switches, serialized only through DataContract, with no protobuf contract. The
 * IsEnabled group toggles exchanges, UI sections, report upload and POS sync. The Blocked group,
 * needed by the IBlockedNotificationFlags interface, covers push notifications and SMS
 * notifications overall and by category. Every flag defaults to false on a new instance.
 */
using System.Runtime.Serialization;
using jalneLio.Common;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    public class OperationsStatus : IBlockedNotificationFlags
    {
        [DataMember]
        public bool GuestsExchangeIsEnabled { get; set; }

        [DataMember]
        public bool NomenclatureExchangeIsEnabled { get; set; }

        [DataMember]
        public bool CitiesExchangeIsEnabled { get; set; }

        [DataMember]
        public bool GuestsUiIsEnabled { get; set; }

        [DataMember]
        public bool TransactionsUiIsEnabled { get; set; }

        [DataMember]
        public bool SystemEventsUiIsEnabled { get; set; }

        [DataMember]
        public bool ReportsUiIsEnabled { get; set; }

        [DataMember]
        public bool UploadReportsIsEnabled { get; set; }

        [DataMember]
        public bool PosSyncIsEnabled { get; set; }

        /// <summary>
        /// Blocked flags read the other way round from the IsEnabled flags above: true here means
        /// blocked, not enabled.
        /// </summary>
        [DataMember]
        public bool BlockedPushNotificationsAll { get; set; }

        [DataMember]
        public bool BlockedSmsNotificationsAll { get; set; }

        [DataMember]
        public bool BlockedSmsNotificationsOther { get; set; }

        [DataMember]
        public bool BlockedSmsNotificationsApi { get; set; }

        [DataMember]
        public bool BlockedSmsNotificationsTransaction { get; set; }

        [DataMember]
        public bool BlockedSmsNotificationsSubscription { get; set; }

        [DataMember]
        public bool BlockedSmsNotificationsDelivery { get; set; }
    }
}
