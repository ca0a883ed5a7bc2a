/*
 * Identifies an expired magnet card by its card id and the short id of its company.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
    [DataContract]
    public class ExpiredMagnetCard
    {
        [DataMember]
        public Guid CardId { get; set; }

        [DataMember]
        public short CompanyId { get; set; }
    }
}
