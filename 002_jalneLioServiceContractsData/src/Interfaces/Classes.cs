using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.License
{
    /// <summary>
    /// A licensed module of a CRM id; its ids travel in CrmLicenseInfo.AllLicenseModuleIds.
    /// </summary>
    [DataContract]
    public class LicenseModule
    {
    }
}

namespace jalneLio.Service.Contracts.Data.Settings
{
    /// <summary>
    /// Settings of the mobile application, referred to by the mobile marketing contracts.
    /// </summary>
    [DataContract]
    public class MobileSettings
    {
    }
}
