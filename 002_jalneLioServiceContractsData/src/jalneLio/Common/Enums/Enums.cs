/*
 * Shared enums of the common layer. Every enum except DaldeZaPermissions declares a single member
 * with value zero, so a field that was never set reads as that member. The Flags enums are bit
 * masks whose members combine with bitwise OR.
 */
using System;

namespace jalneLio.Common.Enums
{
    public enum ApiClientState
    {
        None = 0,
    }

    public enum ApiClientType
    {
        None = 0,
    }

    public enum ArchivingCompanyStatus
    {
        None = 0,
    }

    /// <summary>
    /// A Flags enum whose only mask is None, meaning no bits are set.
    /// </summary>
    [Flags]
    public enum BraratroWalletFormRequiredFieldsMask
    {
        None = 0,
    }

    /// <summary>
    /// Zero is NotAvailable here rather than None, so an unset status reads as NotAvailable.
    /// </summary>
    public enum BraratroWalletSettingsStatus
    {
        NotAvailable = 0,
    }

    public enum CertificateCounteragentType
    {
        None = 0,
    }

    public enum CertificateStatus
    {
        None = 0,
    }

    public enum CertificateType
    {
        None = 0,
    }

    public enum CompanyExportPacketStatus
    {
        None = 0,
    }

    public enum CompanyExportStatus
    {
        None = 0,
    }

    public enum CompanyImportStatus
    {
        None = 0,
    }

    public enum CounterPeriod
    {
        None = 0,
    }

    public enum CounterReadiness
    {
        None = 0,
    }

    public enum CustomCounterType
    {
        None = 0,
    }

    /// <summary>
    /// Only None is declared, so this mask can hold no named role bits.
    /// </summary>
    [Flags]
    public enum DaldeZaGlobalRoles
    {
        None = 0,
    }

    [Flags]
    public enum DaldeZaPermissions
    {
        /// <summary>
        /// No permission bits set. HasFlag(None) is true for any value, so test for no permissions
        /// by equality with None.
        /// </summary>
        None = 0,
        /// <summary>
        /// Each member is a distinct power of two, and they combine with OR. For example,
        /// ViewReports | Guests is 3, and EditSettings | ViewAndEditApiLogins is 2064.
        /// </summary>
        ViewReports = 1,
        Guests = 2,
        CreateAndEditUsers = 4,
        PerformManualGuestsOperations = 8,
        EditSettings = 16,
        WorkWithSubscriptions = 32,
        WorkWithMarketingCampaigns = 64,
        GetEffectivenessSubscription = 128,
        WorkWithApplicationMarket = 256,
        ManageApplicationList = 512,
        EditSmsProviderSettingsAsPartner = 1024,
        /// <summary>
        /// This is the highest bit, 1 &lt;&lt; 11. All twelve flags together equal 4095, so a new
        /// flag needs 4096 to stay distinct.
        /// </summary>
        ViewAndEditApiLogins = 2048,
    }

    /// <summary>
    /// A day mask that so far declares only None.
    /// </summary>
    [Flags]
    public enum DaysOfWeek
    {
        None = 0,
    }

    public enum GuestCategoriesSelectType
    {
        None = 0,
    }

    public enum GuestCategoryMasksUsage
    {
        None = 0,
    }

    public enum GuestSubscriptionNotificationTypes
    {
        None = 0,
    }

    public enum GuestsCheckinMode
    {
        None = 0,
    }

    public enum JobScheduleType
    {
        None = 0,
    }

    public enum OrganizationStatus
    {
        None = 0,
    }

    public enum OrganizationType
    {
        None = 0,
    }

    public enum PersonalDataConsentStatus
    {
        None = 0,
    }

    public enum PosSyncMode
    {
        None = 0,
    }

    public enum ProgramType
    {
        None = 0,
    }

    public enum RankResetMethodType
    {
        None = 0,
    }

    public enum RefillType
    {
        None = 0,
    }

    public enum RepeatType
    {
        None = 0,
    }

    public enum RequestValidationStatusCode
    {
        None = 0,
    }

    public enum SenderType
    {
        None = 0,
    }

    public enum SmtpSecureSocketOptions
    {
        None = 0,
    }

    public enum SubscriptionConsentType
    {
        None = 0,
    }

    public enum TemplateType
    {
        None = 0,
    }

    public enum TimeZoneSource
    {
        None = 0,
    }

    public enum TransitionStatus
    {
        None = 0,
    }

    public enum WalletNotificationType
    {
        None = 0,
    }
}
