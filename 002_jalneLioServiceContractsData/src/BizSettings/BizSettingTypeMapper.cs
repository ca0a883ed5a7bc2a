using System;
using System.Collections.Generic;

namespace jalneLio.Service.Contracts.Data.BizSettings
{
	/// <summary>
	/// Хранит соответстие между ключей в базе и типом сущности для хранения
	/// </summary>
	public class BizSettingTypeMapper
	{
		/// <summary>
		/// Соответствие строк и ключей в таблице настроек и типа данных для сериализации\десериализации
		/// </summary>
		/// <remarks>
		/// Все новые настройки добавлять сюда, если для них не заведен отдельный тип
		/// </remarks>
		public static readonly IReadOnlyDictionary<string, BizSettingType> SettingsTypes = new Dictionary<string, BizSettingType>
		{
			{ "ActiveTasks.ContinueImportInBackgroundTimeout", BizSettingType.Int },
			{ "Archive.CalculateCountersBatchSize", BizSettingType.Int },
			{ "Archive.CalculateCountersWaitCompanyLockTimeOutMs", BizSettingType.Int },
			{ "Archive.CalculateCountersJobTimeoutSeconds", BizSettingType.Int },
			{ "Archive.DataDeletionBatchSize", BizSettingType.Int },
			{ "Archive.DataDeletionJobTimeoutSeconds", BizSettingType.Int },
			{ "Archive.DataDeletionWaitCompanyLockTimeOutMs", BizSettingType.Int },
			{ "Archive.StatisticsGatheringJobTimeoutSeconds", BizSettingType.Int },
			{ "Certificates.AllowImport", BizSettingType.Bool },
			{ "CityExchange.BlacklistCrmIds", BizSettingType.ListOfCrmIds },
			{ "ClearSentSystemEvents.BatchSizeSystemEvent", BizSettingType.Int },
			{ "ClearSentSystemEvents.BatchSizeSystemEventChangedEntity", BizSettingType.Int },
			{ "ClearSentSystemEvents.TimeIntervalInMinutes", BizSettingType.Int },
			{ "CustomersControllerSettings.CreateOrUpdateGuestResultMode", BizSettingType.CreateOrUpdateGuestResultMode },

			{ "CompanyExport.CompressData",  BizSettingType.Bool},
			{ "CompanyExport.ContinuousDataReadingEnabled", BizSettingType.Bool},
			{ "CompanyExport.SpecificBatchSizes" , BizSettingType.CompanyExportBatchSizes},
			
			{ "CompanyImport.ApiLoginsToRemap", BizSettingType.ListOfLogins },
			{ "CompanyImport.BatchedImportEnabled" , BizSettingType.Bool },
			{ "CompanyImport.BatchedImportMode" , BizSettingType.Int },
			{ "CompanyImport.OnError.CompaniesToLogPacketData" , BizSettingType.ListOfCompanyIds },
			{ "CompanyImport.OnError.CompaniesToLogPacketDataByDataType", BizSettingType.CompanyImportLogByDataTypes},
			{ "CompanyImport.DirtyReadForExistsCheckEnabled", BizSettingType.Bool },
			{ "Coupons.AllowImport", BizSettingType.Bool },
			{ "Database.DefragmentationJobTimeoutMinutes", BizSettingType.Int },
			{ "LegalEntity.SmsProviderConfiguration.Encryption", BizSettingType.EncryptionParameters },
			{ "ExcludeGuestsFromProgram.BatchSize", BizSettingType.Int },
			{ "ExcludeGuestsFromProgram.GuestsThresholdToUseCompanyLock", BizSettingType.Int },
			{ "ExcludeGuestsFromProgram.LockWaitTimeoutSeconds", BizSettingType.Int },
			{ "ExcludeGuestsFromProgram.NotifyChangeParticipationListeners", BizSettingType.Bool },
			{ "ExcludeGuestsFromProgram.TerminateOnErrors", BizSettingType.Bool },
			{ "ExcludeGuestsFromProgram.UseCompanyLock", BizSettingType.Bool },
			{ "GuestCategories.ExclusionsForGuestCategoriesCountLimit", BizSettingType.ListOfCompanyIds },
			{ "GuestCategories.MinGuestsCountToDeleteToCreateScheduledTask", BizSettingType.Int },
			{ "BraratroWallet.UseUnifiedRegistrationLink", BizSettingType.Bool },
			{ "PaymentConditions.CheckAllConditions", BizSettingType.Bool },			
			{ "PeriodicActions.CompanyIdsForBatchExecution", BizSettingType.ListOfCompanyIds },
			{ "PosSync.CompanyIdsToUseSingleLock", BizSettingType.ListOfCompanyIds },
			{ "PosSync.ReadMarketingCampaignsDataFromCache", BizSettingType.Bool },
			{ "PosSync.ExclusiveSyncCompanies", BizSettingType.ListOfCompanyIds },
			{ "PosUpdate.ExcludedFromUpdateVersions", BizSettingType.String },
			{ "PublicApi.CompaniesToAddGuestsWithoutLock", BizSettingType.ListOfCompanyIds },
			{ "PublicApi.CreateOrUpdateCustomerWaitLockTimeoutSeconds", BizSettingType.Int },
			{ "PublicApi.CreateOrUpdateCustomerRequestsLimit", BizSettingType.Int },
			{ "PublicApi.CreateUserWalletWhenRefill", BizSettingType.Bool },
			{ "RecalculateCounters.Scheduled.CompaniesToLogExecutionTime", BizSettingType.ListOfCompanyIds },
			{ "RecalculateCounters.UseSqlDbRecalculation", BizSettingType.Bool },
			{ "Reports.BirthdayRemindReportEmailBodyLimit", BizSettingType.Int },
			{ "Reports.CertificateReportLimiterEnabled", BizSettingType.Bool },
			{ "Reports.CertificateReportCommonRequestsLimit", BizSettingType.Int },
			{ "Reports.CertificateReportHeavyRequestsLimit", BizSettingType.Int },
			{ "Reports.CouponReportLimiterEnabled", BizSettingType.Bool },
			{ "Reports.CouponReportCommonRequestsLimit", BizSettingType.Int },
			{ "Reports.CouponReportHeavyRequestsLimit", BizSettingType.Int },
			{ "Reports.TransactionReportLimiterEnabled", BizSettingType.Bool },
			{ "Reports.TransactionReportCommonRequestsLimit", BizSettingType.Int },
			{ "Reports.TransactionReportHeavyRequestsLimit", BizSettingType.Int },
			{ "TransportApi.RateLimitsEnabled", BizSettingType.Bool },
			{ "TransportApi.RateLimitsSettings", BizSettingType.ChainedRateLimitSettings },
			{ "TransportLoyaltyInfoCachingProvider.Timeout", BizSettingType.TimeAsString }
		};
	}
}
