/*
 * Holds two required track strings, Track and Track2, with optional names and numbers for each,
 * given once for the organization and once for the network. It is serialized only through
 * DataContract and has no behavior.
 */
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
    [DataContract]
    public class AnonymousGuestTrackConflict
    {
        [DataMember(IsRequired = false)]
        public string NameInOrganization { get; set; }

        [DataMember(IsRequired = false)]
        public string NameInNetwork { get; set; }

        [DataMember(IsRequired = false)]
        public string Name2InOrganization { get; set; }

        [DataMember(IsRequired = false)]
        public string Name2InNetwork { get; set; }

        [DataMember(IsRequired = false)]
        public string NumberInNetwork { get; set; }

        [DataMember(IsRequired = false)]
        public string NumberInOrganization { get; set; }

        /// <summary>
        /// Track and Track2 are the only members marked IsRequired = true, so a payload without
        /// either fails DataContract deserialization.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Track { get; set; }

        [DataMember(IsRequired = false)]
        public string Number2InNetwork { get; set; }

        [DataMember(IsRequired = false)]
        public string Number2InOrganization { get; set; }

        [DataMember(IsRequired = true)]
        public string Track2 { get; set; }
    }
}
