/*
 * Snapshot of one account's access: identity, global roles, deletion flag, password version,
 * two-factor secret and a list of per-scope entries. Two derived views sit on top of AccessScope:
 * the OR of every entry's SitePermissions, and a lookup of entries by organization id. Each view
 * is computed on its first read and cached in a ProtoIgnore field, and it is not recomputed
 * afterwards. Both views therefore reflect AccessScope as it stood at that first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Accounts
{
    [DataContract]
    [ProtoContract]
    public class DaldeZaAccessInfo
    {
        /// <summary>
        /// Starts as an empty list for serializer-created instances; both public constructors
        /// replace it with the list passed in, which must be non-null for the derived views to
        /// work.
        /// </summary>
        [DataMember(IsRequired = true)]
        [ProtoMember(7, IsRequired = true)]
        public IList<AccessScopeInfo> AccessScope { get; private set; } = new List<AccessScopeInfo>();

        /// <summary>
        /// Parameterless constructor for serializers only; properties have private setters, so
        /// outside code builds instances through the constructors below.
        /// </summary>
        private DaldeZaAccessInfo()
        {
        }

        public DaldeZaAccessInfo(Guid id, string userName, string name, string cultureName, bool isDeleted, IList<AccessScopeInfo> accessScope, DaldeZaGlobalRoles globalRoles
          , int passwordVersion, string twoFactorSecretCode)
        {
            this.Id                = id;
            this.UserName          = userName;
            this.Name              = name;
            this.CultureName       = cultureName;
            this.IsDeleted         = isDeleted;
            this.AccessScope       = accessScope;
            this.PasswordVersion   = passwordVersion;
            this.GlobalRoles       = globalRoles;
            this.TwoFactorSecretCode = twoFactorSecretCode;
        }

        /// <summary>
        /// Copies every field of accessInfo but takes a new access scope. The caches are not
        /// copied, so the new instance builds its views from the new list.
        /// </summary>
        public DaldeZaAccessInfo(DaldeZaAccessInfo accessInfo,
                                 IList<AccessScopeInfo> accessScope)
          : this(accessInfo.Id,
                 accessInfo.UserName,
                 accessInfo.Name,
                 accessInfo.CultureName,
                 accessInfo.IsDeleted,
                 accessScope,
                 accessInfo.GlobalRoles,
                 accessInfo.PasswordVersion,
                 accessInfo.TwoFactorSecretCode)
        {
        }

        [DataMember(IsRequired = true)]
        [ProtoMember(1, IsRequired = true)]
        public Guid                               Id                { get; private set; }
        [DataMember(IsRequired = true)]
        [ProtoMember(2, IsRequired = true)]
        public string                             UserName          { get; private set; }
        [DataMember(IsRequired = true)]
        [ProtoMember(3, IsRequired = true)]
        public string                             Name              { get; private set; }
        [DataMember(IsRequired = true)]
        [ProtoMember(4, IsRequired = true)]
        public string                             CultureName       { get; private set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(5, IsRequired = true)]
        public DaldeZaGlobalRoles GlobalRoles       { get; private set; }
        [DataMember(IsRequired = true)]
        [ProtoMember(6, IsRequired = true)]
        public bool               IsDeleted         { get; private set; }

        /// <summary>
        /// Null means the combined permissions have not been computed yet.
        /// </summary>
        [ProtoIgnore]
        private DaldeZaPermissions? globalSitePermissions;

        /// <summary>
        /// Folds the entries with bitwise OR, starting from None. An empty list gives None. Entries
        /// with permissions X and Y give X | Y. The cast unwraps the nullable result of the
        /// assignment.
        /// </summary>
        [ProtoIgnore]
        public DaldeZaPermissions GlobalSitePermissions =>
            globalSitePermissions ?? (DaldeZaPermissions) (globalSitePermissions =
                                         AccessScope.Aggregate(DaldeZaPermissions.None,
                                                               (accum, curr) => accum | curr.SitePermissions));

        [DataMember(IsRequired = true)]
        [ProtoMember(8, IsRequired = true)]
        public int PasswordVersion { get; private set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(9, IsRequired = true)]
        public string TwoFactorSecretCode { get; private set; }

        /// <summary>
        /// Null means the lookup has not been built yet.
        /// </summary>
        [ProtoIgnore]
        private IReadOnlyDictionary<Guid, AccessScopeInfo> accessScopeByOrganizationIds;

        /// <summary>
        /// Entries with Guid.Empty as OrganizationId are skipped. Three entries with one empty id
        /// and two distinct ids give two keys. Two entries sharing a non-empty id make ToDictionary
        /// throw; the cache then stays null, and the next read throws again.
        /// </summary>
        [ProtoIgnore]
        public IReadOnlyDictionary<Guid, AccessScopeInfo> AccessScopeByOrganizationIds =>
            accessScopeByOrganizationIds ?? (accessScopeByOrganizationIds =
                                                 AccessScope.Where(x => x.OrganizationId != Guid.Empty)
                                                            .ToDictionary(x => x.OrganizationId,
                                                                          x => x));
    }
}
