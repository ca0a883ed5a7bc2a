using System.Collections.Generic;
using Common.Data.Transport.Infrastructure.Options;
using Loyalty.Common.Limits;
using Newtonsoft.Json;
using jalneLio.Common;
using jalneLio.Service.Contracts.Data.BizSettings.CompanyExport;
using jalneLio.Service.Contracts.Data.BizSettings.CompanyImport;

namespace jalneLio.Service.Contracts
{
    /// <summary>
    /// Commented default settings only.
    /// </summary>
    public static class BizSettingDescriptions
    {
        /// <summary>
        /// Each text below is a human-readable description of one back-office setting. The keys and
        /// the values themselves are defined elsewhere.
        /// </summary>
        public static class ActiveTasks
        {
            public const string ContinueImportInBackgroundTimeout = "Minimum time before continue synchronous import task in background";
        }

        /// <summary>
        /// The defaults quoted in these texts are descriptions only; this class does not enforce
        /// them.
        /// </summary>
        public static class Archive
        {
            /// <summary>
            /// Integer. Batch size for archive counter calculation job (CalculateArchiveCountersJob). Default is 5000.
            /// </summary>
            public const string CalculateCountersBatchSize = "Batch size for archive counters calculation. Default is 5000.";

            /// <summary>
            /// Integer. Job timeout in seconds for archive counter calculation job (CalculateArchiveCountersJob). Default is 300.
            /// </summary>
            public const string CalculateCountersJobTimeoutSeconds = "Job timeout in seconds for archive counters calculation. Default is 300.";

            /// <summary>
            /// Integer. Wait company lock timeout in milliseconds for archive counter calculation job (CalculateArchiveCountersJob). Default is 2000.
            /// </summary>
            public const string CalculateCountersWaitCompanyLockTimeOutMs = "Wait company lock timeout in milliseconds. Default is 2000.";

            /// <summary>
            /// Integer. Batch size for archive data deletion job (ArchiveDataDeletionJob). Default is 5000.
            /// </summary>
            public const string DataDeletionBatchSize = "Batch size for archive data deletion. Default is 5000.";

            /// <summary>
            /// Integer. Job timeout in seconds for archive data deletion job (ArchiveDataDeletionJob). Default is 300.
            /// </summary>
            public const string DataDeletionJobTimeoutSeconds = "Job timeout in seconds for archive data deletion. Default is 300.";

            /// <summary>
            /// Integer. Wait company lock timeout in milliseconds for archive data deletion job (ArchiveDataDeletionJob). Default is 2000.
            /// </summary>
            public const string DataDeletionWaitCompanyLockTimeOutMs = "Wait company lock timeout in milliseconds for archive data deletion. Default is 2000.";

            /// <summary>
            /// Integer. Job timeout in seconds for transactions statistics gathering job (TransactionsStatisticsGatheringJob). Default is 300.
            /// </summary>
            public const string StatisticsGatheringJobTimeoutSeconds = "Job timeout in seconds for transactions statistics gathering. Default is 300.";
        }

        /// <summary>
        /// The values are semicolon-separated crmIds. Per the Russian summary, the listed
        /// restaurants are hidden from others in the binding list, and others are hidden from them.
        /// </summary>
        public static class CityExchange
        {
            /// <summary>
            /// Строка (Semicolon-separated) с crmId ресторанов, которые не будут отображаться у других ресторанов (и наоборот) в списке выбора на T5 при установке привязки.
            /// </summary>
            public const string BlacklistCrmIds = "Semicolon-separated string with organization crmIds who can't use the city exchange. Example: \"1273;567;6783\"";
        }

        /// <summary>
        /// The text states a default of true for this import flag.
        /// </summary>
        public static class Certificates
        {
            /// <summary>
            /// Разрешить импорт сертификатов
            /// </summary>
            public const string AllowImport = "Allow certificates import. Default is true";
        }

        /// <summary>
        /// The two tables use separate batch sizes, and the job runs at a minute interval.
        /// </summary>
        public static class ClearSentSystemEvents
        {
            /// <summary>
            /// Размер пачки для очистки таблицы systemevent
            /// </summary>
            public const string BatchSizeSystemEvent = "Batch size for systemevent cleaning.";

            /// <summary>
            /// Размер пачки для очистки таблицы SystemEventChangedEntity
            /// </summary>
            public const string BatchSizeSystemEventChangedEntity = "Batch size for SystemEventChangedEntity cleaning.";

            /// <summary>
            /// Время задачи ClearSentSystemEventsJob
            /// </summary>
            public const string TimeIntervalInMinutes = "Time interval in minutes for ClearSentSystemEventsJob.";
        }

        /// <summary>
        /// This text also states a default of true, mirroring Certificates.AllowImport.
        /// </summary>
        public static class Coupons
        {
            /// <summary>
            /// Разрешить импорт купонов
            /// </summary>
            public const string AllowImport = "Allow coupons import. Default is true";
        }

        /// <summary>
        /// The example is built by serializing real setting objects, so it follows the current
        /// shape of SpecificBatchSizesSetting. That makes the description static readonly rather
        /// than const.
        /// </summary>
        public static class CompanyExport
        {
            /// <summary>
            /// The second entry sets only the required pair. Omitted optional fields show up as
            /// whatever JsonExtensions emits for defaults.
            /// </summary>
            private static readonly string SpecificBatchSizesExample = JsonExtensions.ToJson(
                new[]
                {
                    new SpecificBatchSizesSetting { CompanyId = 123, BatchSize = 1000, LongLockWindow = "22:00-01:00;04:00-09:00", PrefetchPacketsCount = 3 },
                    new SpecificBatchSizesSetting { CompanyId = 5678, BatchSize = 20 },
                });

            /// <example>
            /// [{
            ///   "CompanyId":123,
            ///   "BatchSize":1000,
            ///   "LongLockWindow":"22:00-01:00;04:00-09:00",
            ///   "PrefetchPacketsCount":3
            /// },{
            ///   "CompanyId":5678,
            ///   "BatchSize":20
            /// }]
            /// </example>
            public static readonly string SpecificBatchSizes = $"Array of (companyId + batchSize + optional prefetchPacketsCount) pairs for company export. PrefetchPacketsCount=0 means use global default. Example: {SpecificBatchSizesExample}.";

            /// <summary>
            /// Boolean. Defines if data packets should be compressed.
            /// </summary>
            public const string CompressData = "Boolean. Defines if data packets should be compressed.";

            /// <summary>
            /// Boolean. Enables continuous data reading of the same type while filling the packets queue.
            /// </summary>
            public const string ContinuousDataReadingEnabled = "Boolean. Enables continuous data reading of the same type while filling the packets queue.";
        }

        /// <summary>
        /// The BatchedImportMode integers 0 to 3 listed below must match the enum the service
        /// parses.
        /// </summary>
        public static class CompanyImport
        {
            /// <summary>
            /// Строка (Semicolon-separated) со списком api login-ов которые будут перезаписаны, если они уже есть в проекте.
            /// </summary>
            public const string ApiLoginsToRemap = "Semicolon-separated string with api logins that should be remapped if already exists. Example: \"braratroDeliveryMan;some@login.org;...\".";

            public const string BatchedImportEnabled = "Boolean. Enables import data in batched mode.";

            /// <summary>
            /// Sets batched import mode kind.
            /// </summary>
            public const string BatchedImportMode = "Integer. Sets batched import mode kind: 0 - Default, 1 - PackOfRequests, 2 - BulkInsert, 3 - SqlBulkCopy.";

            public const string DirtyReadForExistsCheckEnabled = "Boolean. Enables dirty reads to check if data exists in db.";

            /// <summary>
            /// Строка (Semicolon-separated) с crmId ресторанов, для которых будет записывать пакет данных на диск или будет ли онисываться чем то иным.
            /// </summary>
            public const string CompaniesToLogPacketData = "Semicolon-separated string with company ids to log packet data on import errors. Example: \"123;567;...\".";

            /// <summary>
            /// Like the other generated examples, this is serialized when the type initializes, so
            /// a serialization failure breaks the whole class.
            /// </summary>
            private static readonly string ByDataTypeExample = JsonExtensions.ToJson(new[]
            {
                new CompaniesToLogPacketDataByDataTypeSetting { CompanyId = 123, DataTypesString = "OrganizationExtended;JalneLioOrder;GuestCategory" },
                new CompaniesToLogPacketDataByDataTypeSetting { CompanyId = 5678, DataTypesString = "JalneLioOrder;SpecificLoginInfo" },
            });

            /// <summary>
            /// Array of (companyId + typeNames) pairs.
            /// NOTE: This setting is ignored if company is not mentioned in <see cref="CompaniesToLogPacketData"/> list.
            /// </summary>
            public static readonly string CompaniesToLogPacketDataByDataType = $"Array of (companyId + typeNames) pairs. Example: {ByDataTypeExample}. NOTE: This setting is ignored if company is not mentioned in CompanyImport.OnError.CompaniesToLogPacketData list.";
        }

        public static class CustomersControllerSettings
        {
            /// <summary>
            /// The numeric modes listed must match the controller's enum.
            /// </summary>
            public const string CreateOrUpdateResultMode = "0 - Default, 1 - FlushBeforeGet, 2 - DoNotGetUseCreated";
        }

        public static class Database
        {
            public const string DefragmentationJobTimeoutMinutes = "Timeout in minutes for defragmentation worker job.";
        }

        /// <summary>
        /// The example encryption values are illustrative placeholders. Per the text, the entry
        /// with the highest Id is used for both encryption and decryption.
        /// </summary>
        public static class Encryption
        {
            private static readonly string EncryptionParametersExample = JsonExtensions.ToJson(
                new[]
                {
                    new jalneLio.Service.Contracts.Data.BizSettings.EncryptionParameters(10, "5QH6", "tX6z")
                });

            /// <summary>
            /// Built from the generated example, so the text is static readonly rather than const.
            /// </summary>
            public static readonly string DescriptionForLegalEntitySmsProviderConfiguration = $"Encryption/decryption parameters for LegalEntity.SmsProviderConfiguration. The parameter with the highest Id will be used by default for encryption and decryption. Example: {EncryptionParametersExample}";
        }

        /// <summary>
        /// The lock threshold only applies when UseCompanyLock is set. A threshold of zero means
        /// the lock is always taken.
        /// </summary>
        public static class ExcludeGuestsFromProgram
        {
            /// <summary>
            /// Integer. Batch size for guest exclusion from program. Default = 5000.
            /// </summary>
            public const string BatchSize = "Batch size for guest exclusion from program. Default = 5000.";

            /// <summary>
            /// Integer. Minimal guests amount required to take company lock. Set it to zero to use the lock always. Used only when <see cref="UseCompanyLock"/> option is set. Default = 100.
            /// </summary>
            public const string GuestsThresholdToUseCompanyLock = "Minimal guests amount required to take company lock. Set it to zero to use the lock always. Used only when UseCompanyLock option is set. Default = 100.";

            /// <summary>
            /// Integer. Wait company lock timeout in seconds. Default = 3600 (one hour).
            /// </summary>
            public const string LockWaitTimeoutSeconds = "Wait company lock timeout in seconds. Default = 3600 (one hour).";

            /// <summary>
            /// Boolean. Defines if ChangeGuestParticipationInProgram listeners should be notified.
            /// </summary>
            public const string NotifyChangeParticipationListeners = "Boolean. Defines if ChangeGuestParticipationInProgram listeners should be notified.";

            /// <summary>
            /// Boolean. Defines if company lock should be used during the operation.
            /// </summary>
            public const string UseCompanyLock = "Boolean. Defines if company lock should be used during the operation.";

            /// <summary>
            /// Boolean. Defines if operation should be terminated on any error. Otherwise it will continue exection with the next batch.
            /// </summary>
            public const string TerminateOnErrors = "Boolean. Defines if operation should be terminated on any error. Otherwise it will continue exection with the next batch.";
        }

        /// <summary>
        /// 64 is the default limit on guest categories; the companies listed here are exempt from
        /// it.
        /// </summary>
        public static class GuestCategories
        {
            /// <summary>
            /// Строка (Semicolon-separated) с crmId ресторанов, которые могут создавать больше чем 64 категории гостей.
            /// </summary>
            public const string ExclusionsForGuestCategoriesCountLimit = "Semicolon-separated string with company ids which are allowed to create more than 64 guest categories. Example: \"123;567;...\".";

            /// <summary>
            /// Минимальное количество гостей с хотя бы одной из удаляемых категорий, при котором создается фоновая задача на удаление.
            /// </summary>
            public const string GuestCategoriesMinGuestsCountToDeleteToCreateScheduledTask = "Minimum guests count with at least one of categories to delete to create background task.";
        }

        public static class BraratroWallet
        {
            /// <summary>
            /// bool value that defines whether specific registration API link or universal link needs to be provided for user for QR-codes
            /// </summary>
            public const string UseUnifiedRegistrationLink = "Bool value which enabled Wallet unified registration links usage.";
        }

        public static class PaymentConditions
        {
            /// <summary>
            /// bool value that determines whether check for all conditions while payment required or not
            /// </summary>
            public const string CheckAllConditions = "Bool value that determines whether check for all conditions while payment required or not";
        }

        /// <summary>
        /// The company ids listed here switch periodic actions to batched processing.
        /// </summary>
        public static class PeriodicActions
        {
            /// <summary>
            /// Строка (Semicolon-separated) с crmId ресторанов, которые необходимо обрабатывать через batches.
            /// </summary>
            public const string CompanyIdsForBatchExecution = "Semicolon-separated string with company ids whoes periodic actions shuold be processed in batched mode. Example: \"123;567;...\".";
        }

        /// <summary>
        /// Two separate lists: exclusive sync for high-priority POS, and a single write lock in
        /// place of a write+read pair.
        /// </summary>
        public static class PosSync
        {
            /// <summary>
            /// Строка (Semicolon-separated) с crmId ресторанов для которых используется всегда exclusive sync
            /// </summary>
            public const string ExclusiveSyncCompanies = "Semicolon-separated string with company ids to use exclusive sync mode only for high priority marked POS. Example: \"123;567;...\".";

            /// <summary>
            /// Строка (Semicolon-separated) с crmId ресторанов которые должны использовать единый лок вместо write+read.
            /// </summary>
            public const string CompanyIdsToUseSingleLock = "Semicolon-separated string with company ids to use single write lock for whole sync operation instead of write+read. Example: \"123;567;...\".";

            /// <summary>
            /// Bool value. Enables reading the most of marketing campaigns data from caches.
            /// </summary>
            public const string ReadMarketingCampaignsDataFromCache = "Bool value. Enables reading the most of marketing campaigns data from caches.";
        }

        /// <summary>
        /// Entries may be single versions or ranges written as "a-b".
        /// </summary>
        public static class PosUpdate
        {
            public const string ExcludedFromUpdateVersions = "Semicolon-separated string with versions of POS that should be excluded from update. Example: \"9.2.2-9.3.6;9.4.1;9.4.2\"";
        }

        /// <summary>
        /// A CreateOrUpdateCustomerRequestsLimit of zero means no limit.
        /// </summary>
        public static class PublicApi
        {
            /// <summary>
            /// Строка (Semicolon-separated) с crmId ресторанов, которым разрешено добавлять гостей без блокировки компании.
            /// </summary>
            public const string CompaniesToAddGuestsWithoutLock = "Semicolon-separated string with company ids who can add guest via API not taking company lock. Example: \"123;567;...\".";

            public const string CreateOrUpdateCustomerRequestsLimit = "Max CreateOrUpdateCustomer API requests amount for a single company. Zero means indefinite.";

            public const string CreateOrUpdateCustomerWaitLockTimeoutSeconds = "Wait lock timeout in secounds for CreateOrUpdateCustomer API requests.";

            /// <summary>
            /// Bool value determines that user wallet would be created (if not existed) with refill attempt
            /// #5131
            /// </summary>
            public const string CreateUserWalletWhenRefill = "Bool value determines that user wallet would be created (if not existed) with refill attempt";
        }

        public static class RecalculateCounters
        {
            /// <summary>
            /// Строка (Semicolon-separated) с crmId ресторанов, для которых необходимо выводить в лог время пересчета счетчиков торговой программы.
            /// </summary>
            public const string CompaniesToLogScheduledRecalculateTime = "Semicolon-separated string with company ids to log scheduled counters recalculation time. Example: \"123;567;...\".";

            /// <summary>
            /// Bool value that determines whether full counters recalculation will be performed by SQL queries on database side.
            /// </summary>
            public const string UseSqlDbRecalculation = "Bool value that determines whether full counters recalculation will be performed by SQL queries on database side.";
        }

        /// <summary>
        /// The three report families each have an on/off flag plus separate common and heavy
        /// per-company limits.
        /// </summary>
        public static class Reports
        {
            /// <summary>
            /// Integer limit for birthday remind notifications that can be included directly in the email body.
            /// If more notifications are generated, the email will contain a link to a CSV file instead.
            /// </summary>
            public const string BirthdayRemindReportEmailBodyLimit = "Integer limit for birthday remind notifications that can be included directly in the email body. If more notifications are generated, the email will contain a link to a CSV file instead.";

            public const string CertificateReportLimiterEnabled = "Bool value that determines if certificate report requests should be limited.";
            public const string CertificateReportCommonRequestsLimit = "Integer limit for ordinary certificate report requests per company.";
            public const string CertificateReportHeavyRequestsLimit = "Integer limit for heavy certificate report requests per company.";

            public const string CouponReportLimiterEnabled = "Bool value that determines if coupon report requests should be limited.";
            public const string CouponReportCommonRequestsLimit = "Integer limit for ordinary coupon report requests per company.";
            public const string CouponReportHeavyRequestsLimit = "Integer limit for heavy coupon report requests per company.";

            public const string TransactionReportLimiterEnabled = "Bool value that determines if transaction report requests should be limited.";
            public const string TransactionReportCommonRequestsLimit = "Integer limit for ordinary transaction report requests per company.";
            public const string TransactionReportHeavyRequestsLimit = "Integer limit for heavy transaction report requests per company.";
        }

        /// <summary>
        /// The example is generated from RateLimitsSettings, so it stays in step with that type's
        /// shape, unlike the hand-written XML example below.
        /// </summary>
        public static class TransportApi
        {
            /// <summary>
            /// The two organizations get 360 and 90 against a global 180, showing per-organization
            /// overrides in both directions. LoadFactorThreshold 0.5 is where limits start to drop.
            /// </summary>
            private static readonly string RateLimitSettingsExample = JsonExtensions.ToJson(new RateLimitsSettings
            {
                Enabled = true,
                GlobalLimits = new RateLimitSettingsValue
                {
                    WebSocket = new RateLimitsValue
                    {
                        WarmupPeriod = 60,
                        RateLimit = 180
                    }
                },
                LoadFactorThreshold = 0.5,
                LimitsByOrganizationId = new Dictionary<string, RateLimitSettingsValue>
                {
                    {
                        "1461d752-1703-11ec-9538-00155d02c50d", new RateLimitSettingsValue
                        {
                            WebSocket = new RateLimitsValue
                            {
                                WarmupPeriod = 60,
                                RateLimit = 360
                            }
                        }
                    },
                    {
                        "c1faec5a-30da-11ec-b944-525400001111", new RateLimitSettingsValue
                        {
                            WebSocket = new RateLimitsValue
                            {
                                WarmupPeriod = 60,
                                RateLimit = 90
                            }
                        }
                    }
                }
            });
            /// <summary>
            /// Bool value. Are rate limits enabled for transport API.
            /// </summary>
            public const string RateLimitsEnabled = "Bool value. Are rate limits enabled for transport API.";

            /// <summary>
            /// Object. Rate limits settings and limiter config.
            /// <example>
            /// <para>Object with (RateLimitsSettings.) fields:</para>
            /// Enabled - Bool enables limits.
            /// GlobalLimits - Object of global limits settings for each transport mode (RateLimitSettingsValue.)
            /// Possible transport modes: WebSocket = 1, Polling = 2, Undefined = -1
            /// Example:
            ///     WebSocket = new RateLimitsValue
            ///     {
            ///         WarmupPeriod = 60, //Seconds - period which limits lowered by loadFactorThreshold value
            ///         RateLimit = 180 //Requests per WarmupPeriod.
            ///         MinimumLimit = 1 //Minimum limit count (min # is 1). 
            ///         ValueMarkedForUnloading = 0 //Represent the value of defined value after unload day (min #0 - disabled).
            ///     }
            /// LoadFactorThreshold - LoadFactor above which the limits become lower
            /// LimitsByOrganizationId - Object of limits where key is organization id.
            /// </para>
            /// Local query set policy settings example:
            /// <para>
            /// {
            /// "Enabled": true,
            /// "GlobalLimits": {
            /// "WebSocket": {
            /// "WarmupPeriod": 60,
            /// "RateLimit": 600,
            /// "MinimumLimit": 1,
            /// "ValueMarkedForUnloading": 0
            /// }
            /// },
            /// "LoadFactorThreshold": 0.5,
            /// "LimitsByOrganizationId": {
            /// "1461d752-1703-11ec-9538-00155d02c50d": {
            /// "WebSocket": {
            /// "WarmupPeriod": 60,
            /// "RateLimit": 360,
            /// "MinimumLimit": 1,
            /// "ValueMarkedForUnloading": 0
            /// }
            /// },
            /// "c1faec5a-30da-11ec-b944-525400001111": {
            /// "WebSocket": {
            /// "WarmupPeriod": 60,
            /// "RateLimit": 90,
            /// "MinimumLimit": 1,
            /// "ValueMarkedForUnloading": 0
            /// }
            /// }
            /// }
            /// }
            /// </para>
            /// <example>
            /// </summary>
            public static readonly string RateLimitsSettings = $"Object. Rate limits settings and limiter config.{System.Environment.NewLine}Example:{RateLimitSettingsExample}.";
        }

        /// <summary>
        /// The value is a TimeSpan-formatted string; 00:00:30 is thirty seconds.
        /// </summary>
        public static class TransportLoyaltyInfoCachingProvider
        {
            /// <summary>
            /// Timeout for http requests. Example: 00:00:30 (default).
            /// </summary>
            public const string Timeout = "HTTP request timeout. Example: 00:00:30";
        }
    }
}
