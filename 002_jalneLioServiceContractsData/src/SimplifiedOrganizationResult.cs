/*
 * Wraps one page of SimplifiedOrganization items together with the total count, current page and
 * page size.
 */
namespace jalneLio.Service.Contracts.Data
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    [ProtoBuf.ProtoContract]
    public class SimplifiedOrganizationResult
    {
	    /// <summary>
	    /// The initializer gives an empty list on construction. DataContractSerializer creates
	    /// objects without running initializers, though, so after reading a payload without this
	    /// element the list can be null.
	    /// </summary>
	    [DataMember]
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public IList<SimplifiedOrganization> Organizations { get; set; } = new List<SimplifiedOrganization>();

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public int TotalCount { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public int CurrentPage { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(4)]
        public int PageSize { get; set; }
    }
}
