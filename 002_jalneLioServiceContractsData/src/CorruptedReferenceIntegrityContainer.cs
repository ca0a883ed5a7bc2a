/*
 * Collects the results of reference-integrity checks, with one list of
 * CorruptedReferenceIntegrityInfo for each entity kind: wallets, orders, guest categories, magnet
 * cards, companies, guests and organization–network entities. Three boolean flags report further
 * conditions only as yes or no. Every member is required in the data contract, and no list is
 * initialized, so a new instance holds nulls.
 */
namespace jalneLio.Service.Contracts.Data
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Список всего что может быть поврежденым в базе ссылочнной целостности
    /// </summary>
    [DataContract]
    public sealed class CorruptedReferenceIntegrityContainer
    {
        [DataMember(IsRequired = true)]
        public IList<CorruptedReferenceIntegrityInfo> Wallets { get; set; }

        [DataMember(IsRequired = true)]
        public IList<CorruptedReferenceIntegrityInfo> Orders { get; set; }

        [DataMember(IsRequired = true)]
        public IList<CorruptedReferenceIntegrityInfo> GuestCategories { get; set; }

        [DataMember(IsRequired = true)]
        public IList<CorruptedReferenceIntegrityInfo> MagnetCards { get; set; }

        [DataMember(IsRequired = true)]
        public IList<CorruptedReferenceIntegrityInfo> Companies { get; set; }

        [DataMember(IsRequired = true)]
        public IList<CorruptedReferenceIntegrityInfo> Guests { get; set; }

        /// <summary>
        /// The DataContract element name comes from this property name as spelled, so renaming the
        /// property changes the wire format.
        /// </summary>
        [DataMember(IsRequired = true)]
        public IList<CorruptedReferenceIntegrityInfo> OrgainzationNetworkEntities { get; set; }

        [DataMember(IsRequired = true)]
        public bool HasWrongAnonymousTransactions { get; set; }

        [DataMember(IsRequired = true)]
        public bool HasTransactionsWithoutGuests { get; set; }

        [DataMember(IsRequired = true)]
        public bool HasLastVisitedOrganizationIdToIncorrectCompany { get; set; }
    }
}
