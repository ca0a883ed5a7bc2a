/*
 * Carries the organizations, networks and legal entities, each with the highest revision for its
 * list, and is serialized by both DataContract and protobuf. The public constructor stores all six
 * values as given, so a null list argument replaces the default empty list with null. The private
 * parameterless constructor serves protobuf, and on that path each list starts as an empty List
 * through its property initializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data
{
    [DataContract, ProtoContract]
    public class AdminsCompaniesData
    {
        public AdminsCompaniesData(IList<OrganizationForUiCache> organizations, IList<Network> networks, IList<SimplifiedLegalEntity> legalEntities,
                                   long organizationMaxRevision, long networkMaxRevision, long legalEntityMaxRevision)
        {
            Organizations = organizations;
            Networks = networks;
            LegalEntities = legalEntities;
            OrganizationMaxRevision = organizationMaxRevision;
            NetworkMaxRevision = networkMaxRevision;
            LegalEntityMaxRevision = legalEntityMaxRevision;
        }

        /// <summary>
        /// Конструктор для protoserialization.
        /// </summary>
        private AdminsCompaniesData() { }

        /// <summary>
        /// ProtoMember numbers 1 to 6 identify the fields on the wire, so renumbering them breaks
        /// compatibility with peers that already use these numbers.
        /// </summary>
        [DataMember, ProtoMember(1, IsRequired = true)]
        public IList<OrganizationForUiCache> Organizations { get; set; } = new List<OrganizationForUiCache>();

        [DataMember, ProtoMember(2, IsRequired = true)]
        public IList<Network> Networks { get; set; } = new List<Network>();
        
        [DataMember, ProtoMember(3, IsRequired = true)]
        public IList<SimplifiedLegalEntity> LegalEntities { get; set; } = new List<SimplifiedLegalEntity>();
        
        /// <summary>
        /// The revisions have no initializer and stay 0 until they are set.
        /// </summary>
        [DataMember, ProtoMember(4)]
        public long OrganizationMaxRevision { get; set; }
        
        [DataMember, ProtoMember(5)]
        public long NetworkMaxRevision { get; set; }
        
        [DataMember, ProtoMember(6)]
        public long LegalEntityMaxRevision { get; set; }
    }
}
