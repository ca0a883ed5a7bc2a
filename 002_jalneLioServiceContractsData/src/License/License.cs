using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.License;

[DataContract]
[ProtoContract]
public class License
{
    /// <summary>
    /// Defaults to an empty array, so a receiver never sees null for a freshly built object.
    /// </summary>
    [DataMember]
    [ProtoMember(1)]
    public short CompanyId { get; set; }

    /// <summary>
    /// Коды модулей лицензии, перечисление jalneLio.Common.Enums.LicenseModuleCode
    /// Не используется LicenseModuleCode напрямую, чтобы не заставлять клиентов грузить соответствующий контракт
    /// </summary>
    [DataMember]
    [ProtoMember(2, IsRequired = true)] 
    public int[] LicenseModules { get; set; } = Array.Empty<int>();
}
