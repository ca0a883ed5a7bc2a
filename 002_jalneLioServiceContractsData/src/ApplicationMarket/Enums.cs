/*
 * Application market enums, each with None as zero. ProductLicenseType also declares PerView as 1.
 */
namespace jalneLio.Service.Contracts.Data.ApplicationMarket
{
    public enum AccessRightChangeSource
    {
        None = 0,
    }

    public enum ApplicationType
    {
        None = 0,
    }

    public enum ProductLicenseType
    {
        None = 0,
        PerView = 1,
    }

    public enum ServiceContractStatus
    {
        None = 0,
    }
}
