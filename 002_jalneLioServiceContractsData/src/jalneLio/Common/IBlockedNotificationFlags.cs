/*
 * Read-only flags for blocked notifications: all push, all SMS, or SMS of one kind (other, API,
 * transaction, subscription, delivery).
 */
namespace jalneLio.Common
{
    public interface IBlockedNotificationFlags
    {
        bool BlockedPushNotificationsAll { get; }
        bool BlockedSmsNotificationsAll { get; }
        bool BlockedSmsNotificationsOther { get; }
        bool BlockedSmsNotificationsApi { get; }
        bool BlockedSmsNotificationsTransaction { get; }
        bool BlockedSmsNotificationsSubscription { get; }
        bool BlockedSmsNotificationsDelivery { get; }
    }
}
