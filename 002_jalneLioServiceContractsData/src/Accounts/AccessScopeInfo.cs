using System;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Accounts
{
    /// <summary>
    /// One access entry per scope; SitePermissions are combined across entries in
    /// DaldeZaAccessInfo.GlobalSitePermissions.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class AccessScopeInfo
    {
        /// <summary>
        /// Guid.Empty entries are left out of DaldeZaAccessInfo.AccessScopeByOrganizationIds.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public Guid OrganizationId {get;set;}

        [DataMember]
        [ProtoMember(2)]
        public Guid NetworkId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid LegalEntityId { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string OrganizationExternalId { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string NetworkExternalId { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public DaldeZaPermissions SitePermissions { get; set; }

        /// <summary>
        /// The short type matches the short company ids used in BlockCompaniesNotificationsResult.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public short CompanyId { get; set; }
    }
}
