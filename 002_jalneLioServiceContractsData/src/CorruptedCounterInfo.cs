/*
 * Holds the result of one counter check, with a name and a result count for a company. CompanyId
 * is the only member not marked required.
 */
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
    [DataContract]
    public sealed class CorruptedCounterInfo
    {
        [DataMember]
        public short CompanyId { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public int ResultCount { get; set; }
    }
}
