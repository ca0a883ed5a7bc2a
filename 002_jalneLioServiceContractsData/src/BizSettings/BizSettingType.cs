/*
 * The kinds of value a business setting holds, numbered 0 to 11. Because the numbers are explicit,
 * reordering the members keeps each member's value.
 */
namespace jalneLio.Service.Contracts.Data.BizSettings
{
    public enum BizSettingType
    {
        String = 0,
        Int = 1,
        Bool = 2,
        TimeAsString = 3,
        ListOfCrmIds = 4,
        ListOfCompanyIds = 5,
        ListOfLogins = 6,
        CreateOrUpdateGuestResultMode = 7,
        CompanyExportBatchSizes = 8,
        CompanyImportLogByDataTypes = 9,
        EncryptionParameters = 10,
        ChainedRateLimitSettings = 11,
    }
}
