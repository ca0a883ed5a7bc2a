/*
 * Holds the license data tied to one CRM id: its license modules as objects, the ids of all
 * license modules as strings, a cloud flag and an optional UocId.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.License
{
    [DataContract]
    public class CrmLicenseInfo
    {
        [DataMember]
        public string CrmId { get; set; }

        [DataMember]
        public LicenseModule[] LicenseModules { get; set; }

        [DataMember]
        public string[] AllLicenseModuleIds { get; set; }

        [DataMember]
        public bool IsCloud { get; set; }

        /// <summary>
        /// Nullable, so it may be absent.
        /// </summary>
        [DataMember]
        public Guid? UocId { get; set; }
    }
}
