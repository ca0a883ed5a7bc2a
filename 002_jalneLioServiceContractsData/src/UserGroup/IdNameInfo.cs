/*
 * Defines id-and-name contracts for user groups: an abstract IdNameEntity base with organization,
 * legal entity and user subclasses, group views, and per-organization permission lists. Every type
 * carries a DataContract name that fixes its wire element name. Most types are also protobuf-net
 * contracts. There, subclasses travel as IdNameEntity through ProtoInclude tags on the base, while
 * UserGroupInfo and LegalEntityIdNameInfo have no protobuf attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using ProtoIncludeAttribute = ProtoBuf.ProtoIncludeAttribute;

namespace jalneLio.Service.Contracts.Data.UserGroup;

/// <summary>
/// KnownType lets DataContract deserialize the listed subclasses where an IdNameEntity is expected.
/// ProtoInclude tag 100 selects OrganizationIdNameInfo and tag 200 selects UserIdNameInfo;
/// LegalEntityIdNameInfo is registered only for DataContract.
/// </summary>
[DataContract(Name = "idNameEntity")]
[KnownType(typeof(IdNameEntity))]
[KnownType(typeof(OrganizationIdNameInfo))]
[KnownType(typeof(LegalEntityIdNameInfo))]
[KnownType(typeof(IdCompanyIdAndName))]
[ProtoContract]
[ProtoInclude(100, typeof(OrganizationIdNameInfo))]
[ProtoInclude(200, typeof(UserIdNameInfo))]
public abstract class IdNameEntity
{
    /// <summary>
    /// Serializers and subclasses use this protected constructor.
    /// </summary>
    protected IdNameEntity()
    {
    }

    /// <summary>
    /// Sets both required members; subclass constructors pass their arguments through here.
    /// </summary>
    protected IdNameEntity(Guid id, string name)
    {
        Id = id;
        Name = name;
    }

    [DataMember(Name = "id", IsRequired = true)]
    [ProtoMember(1, IsRequired = true)]
    public Guid Id { get; set; }

    [DataMember(Name = "name", IsRequired = true)]
    [ProtoMember(2, IsRequired = true)]
    public string Name { get; set; }
}

/// <summary>
/// Adds no members of its own and differs from the base only by its contract name.
/// </summary>
[DataContract(Name = "legalEntityIdNameInfo")]
[KnownType(typeof(LegalEntityIdNameInfo))]
[KnownType(typeof(IdNameEntity))]
public class LegalEntityIdNameInfo : IdNameEntity
{
    protected LegalEntityIdNameInfo()
    {
    }

    public LegalEntityIdNameInfo(Guid id, string name) : base(id, name)
    {
    }
}

[ProtoContract]
[DataContract(Name = "organizationIdNameInfo")]
public class OrganizationIdNameInfo : IdNameEntity
{
    /// <summary>
    /// Protected, so outside code builds instances through the two-argument constructor.
    /// </summary>
    protected OrganizationIdNameInfo()
    {
    }

    public OrganizationIdNameInfo(Guid id, string name) : base(id, name)
    {
        Id = id;
        Name = name;
    }
}

/// <summary>
/// The full group view with its organizations and users. It has no protobuf attributes, so only
/// DataContract handles it.
/// </summary>
[DataContract(Name = "userGroupInfo")]
[KnownType(typeof(UserGroupInfo))]
public class UserGroupInfo
{
    [DataMember(IsRequired = true)]
    public Guid Id { get; set; }

    [DataMember(IsRequired = true)]
    public string Name { get; set; }

    [DataMember(IsRequired = true)]
    public bool IsActive { get; set; }

    /// <summary>
    /// This list is not initialized, so it stays null on a new instance until it is assigned or
    /// deserialized.
    /// </summary>
    [DataMember(IsRequired = true)]
    public List<OrganizationIdNameInfo> Organizations { get; set; }

    [DataMember(IsRequired = true)]
    public List<UserIdNameInfo> Users { get; set; }
}

/// <summary>
/// A group summary without members; the private constructor exists for deserializers.
/// </summary>
[DataContract(Name = "userGroupInfoLight")]
[ProtoContract]
[KnownType(typeof(UserGroupInfoLight))]
public class UserGroupInfoLight
{
    private UserGroupInfoLight()
    {
    }

    public UserGroupInfoLight(Guid id, string name, bool isActive)
    {
        Id = id;
        Name = name;
        IsActive = isActive;
    }

    [DataMember(IsRequired = true)]
    [ProtoMember(1, IsRequired = true)]
    public Guid Id { get; set; }

    [DataMember(IsRequired = true)]
    [ProtoMember(2, IsRequired = true)]
    public string Name { get; set; }

    [DataMember(IsRequired = true)]
    [ProtoMember(3, IsRequired = true)]
    public bool IsActive { get; set; }
}

/// <summary>
/// Permissions that a group holds for one organization.
/// </summary>
[DataContract(Name = "userGroupOrganizationPermissions")]
[KnownType(typeof(UserGroupOrganizationPermissions))]
[ProtoContract]
public class UserGroupOrganizationPermissions
{
    [DataMember(IsRequired = true)]
    [ProtoMember(1, IsRequired = true)]
    public Common.Enums.DaldeZaPermissions Permissions { get; set; }

    [DataMember(IsRequired = true)]
    [ProtoMember(2, IsRequired = true)]
    public Guid OrganizationId { get; set; }

    [DataMember(IsRequired = true)]
    [ProtoMember(3, IsRequired = true)]
    public string OrganizationName { get; set; }

    /// <summary>
    /// Writes Rights, OrganizationId and OrganizationName in that order. A null OrganizationName
    /// formats as an empty string, and Permissions prints as its enum ToString.
    /// </summary>
    public override string ToString()
    {
        return string.Format("Rights:{0}, OrganizationId:{1}, OrganizationName:{2}",
            Permissions, OrganizationId, OrganizationName);
    }
}

/// <summary>
/// A group's id and name with one permissions entry per organization.
/// </summary>
[DataContract(Name = "userGroupPermissions")]
[KnownType(typeof(UserGroupPermissions))]
[ProtoContract]
public class UserGroupPermissions
{
    private UserGroupPermissions()
    {
    }

    public UserGroupPermissions(Guid id, string name, List<UserGroupOrganizationPermissions> permissions)
    {
        Id = id;
        Name = name;
        Permissions = permissions;
    }

    [DataMember(IsRequired = true)]
    [ProtoMember(1, IsRequired = true)]
    public Guid Id { get; set; }

    [DataMember(IsRequired = true)]
    [ProtoMember(2, IsRequired = true)]
    public string Name { get; set; }

    /// <summary>
    /// The initializer supplies an empty list when the private constructor runs. The public
    /// constructor replaces it with the argument, which may be null. DataContractSerializer runs no
    /// constructor, so this default does not apply to it.
    /// </summary>
    [DataMember(IsRequired = true)]
    [ProtoMember(3, IsRequired = true)]
    public List<UserGroupOrganizationPermissions> Permissions { get; set; } =
        new List<UserGroupOrganizationPermissions>();
}

/// <summary>
/// Has no members of its own. It is built through the implicit public parameterless constructor and
/// reached on the protobuf wire through tag 200 on IdNameEntity.
/// </summary>
[DataContract(Name = "userIdNameInfo")]
[KnownType(typeof(UserIdNameInfo))]
[ProtoContract]
public sealed class UserIdNameInfo : IdNameEntity
{
}
